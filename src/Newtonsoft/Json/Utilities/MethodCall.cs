/*
 * Delegate that calls a method on a target with variable arguments and returns a typed result.
 */
namespace Newtonsoft.Json.Utilities
{
    internal delegate TResult MethodCall<T, TResult>(T target, params object[] args);
}
