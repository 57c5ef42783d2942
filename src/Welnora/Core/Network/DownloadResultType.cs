/*
 * Kinds of result a download can produce: text, bytes, texture, audio clip or asset bundle.
 */
namespace Welnora.Core.Network
{
    public enum DownloadResultType
    {
        Text,
        Bytes,
        Texture,
        AudioClip,
        AssetBundle
    }
}
