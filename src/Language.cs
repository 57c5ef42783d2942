/// <summary>
/// Supported languages with fixed integer values: Auto is 0 and Default is 1, and specific
/// languages are numbered from 2.
/// </summary>
public enum Language : int
{
    Auto = 0,
    Default = 1,
    English = 2,
    Spanish = 3,
    Chinese = 4,
    Korean = 5,
    French = 6,
    German = 7,
    Turkish = 8,
    Italian = 9,
    Ukrainian = 10,
    Bulgarian = 11,
    Russian = 12,
    Thai = 13,
    Danish = 14,
    Portuguese = 15,
    PortugueseBr = 16,
    Japanese = 17,
    Armenian = 18,
    Greek = 19,
}
