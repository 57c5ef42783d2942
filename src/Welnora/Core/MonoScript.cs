/*
 * Empty MonoBehaviour that UrlDownloader adds as a host component for running coroutines.
 */
using UnityEngine;

namespace Welnora.Core
{
    public class MonoScript : MonoBehaviour
    {

        void Start()
        {

        }
    }
}
