/*
 * Shows frames per second in the attached Text. It counts Update calls until more than a second
 * has passed, then publishes that count and starts counting again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Welnora.Core.Utils
{
    [RequireComponent(typeof(Text))]
    public class StatsDisplay : MonoBehaviour
    {
        private float _lastSecond = 0;
        private int _fps = 0;
        private int _lastFPS = 0;
        private Text _text;

        void Start()
        {
            _text = GetComponent<Text>();
            _lastSecond = Time.time;
        }

        // Update is called once per frame
        void Update()
        {
            if (Time.time - _lastSecond <= 1)
            {
                _fps++;
            }
            else
            {
                _lastFPS = _fps;
                _lastSecond = Time.time;
                _fps = 0;
            }
        }

        void LateUpdate()
        {
            // Written every frame, though the value changes only about once a second.
            _text.text = _lastFPS.ToString();
        }
    }
}
