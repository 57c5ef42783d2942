/*
 * Serializable key-value store for miscellaneous state, with one dictionary per value type, so the
 * same key can hold an int and a bool independently. Getters return the supplied default when a
 * key is missing, and setters add or overwrite. persistanceId is a fixed identifier for this data
 * set.
 */
using System;
using System.Collections.Generic;
namespace Welnora.Core.Persistance {
	[Serializable]
	public class CommonStatesData {

        public CommonStatesData() {
            _intValues = new Dictionary<string, int>();
            _floatValues = new Dictionary<string, float>();
            _stringValues = new Dictionary<string, string>();
            _boolValues = new Dictionary<string, bool>();
        }

        public bool GetBool(string key, bool defaultValue) {
            return _boolValues.ContainsKey(key) ? _boolValues[key] : defaultValue;
        }

        public void SetBool(string key, bool value) {
            // Indexer assignment adds or overwrites, so repeated sets keep only the latest value.
            _boolValues[key] = value;
        }
	   
        public int GetInt(string key, int defaultValue) {
            int value;
            // Falls back to the default when the dictionary itself is null, not only when the key
            // is missing.
            if (_intValues == null || !_intValues.TryGetValue(key, out value)) value = defaultValue;
            return value;
        }

        public void SetInt(string key, int value) {
            _intValues[key] = value;
        }

        public float GetFloat(string key, float defaultValue) {
            float value;
            if (_floatValues == null || !_floatValues.TryGetValue(key, out value)) value = defaultValue;
            return value;
        }

        public void SetFloat(string key, float value) {
            _floatValues[key] = value;
        }

        public string GetString(string key, string defaultValue) {
            string value;
            if (_stringValues == null || !_stringValues.TryGetValue(key, out value)) value = defaultValue;
            return value;
        }

        public void SetString(string key, string value) {
            _stringValues[key] = value;
        }

        private Dictionary<string, int> _intValues;
        private Dictionary<string, float> _floatValues;
        private Dictionary<string, string> _stringValues;
        private Dictionary<string, bool> _boolValues;

        public static string persistanceId = "common_states";
	}

}
