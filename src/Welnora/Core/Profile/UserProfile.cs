using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;
using Welnora.Core.Persistance;

namespace Welnora.Core.Profile {
    /// <summary>
    /// Holds the profile's persistables. Each one is kept in PlayerPrefs as JSON under its static persistanceId;
    /// the private fields of [Serializable] classes are stored too.
    /// </summary>
    public class UserProfile {

        private static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings {
            ContractResolver = new DefaultContractResolver { IgnoreSerializableAttribute = false }
        };

        private readonly Dictionary<Type, object> _persistables = new Dictionary<Type, object>();

        #region Functions

        public void LoadProfile() {
            _persistables.Clear();
            SetupPersistables();
        }

        /// <summary>
        /// Registers and loads the persistables; a game's profile adds its own after the base ones.
        /// </summary>
        protected virtual void SetupPersistables() {
            AddPersistable<CommonStatesData>();
            AddPersistable<InventoryData>();
            AddPersistable<ProgressData>();
        }

        /// <summary>
        /// Loads the stored value, or a new one when nothing is stored yet.
        /// </summary>
        protected void AddPersistable<T>() where T : new() {
            var json = PlayerPrefs.GetString(PersistanceId<T>(), null);
            _persistables[typeof(T)] = json == null ? new T() : JsonConvert.DeserializeObject<T>(json, JsonSettings);
        }

        public T GetPersitable<T>() {
            return (T) _persistables[typeof(T)];
        }

        public void SavePersistable<T>() {
            PlayerPrefs.SetString(PersistanceId<T>(), JsonConvert.SerializeObject(GetPersitable<T>(), JsonSettings));
        }

        public void ResetPersistable<T>() where T : new() {
            _persistables[typeof(T)] = new T();
            SavePersistable<T>();
        }

        private static string PersistanceId<T>() {
            return (string) typeof(T).GetField("persistanceId").GetValue(null);
        }

        #endregion
    }
}
