/*
 * Contract for components that apply the current configuration when asked.
 */
using UnityEngine;

namespace ConfigUtility
{
    public interface IConfigApplier
    {
        void ApplyCurrentConfig();
    }
}
