/*
 * Serializable player inventory: lists of lifetime and consumable goods, each created on first
 * access, and a balance table keyed by currency name. A currency must be registered with
 * AddCurrency before UpdateCurrency or GetCurrencyAmmount, both of which throw for unknown names.
 * Balances never drop below zero.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace Welnora.Core.Persistance {
    [Serializable]
    public class InventoryData {
        #region Properties

        public List<VirtualGood> LifetimeGoods {
            get { return _lifetimeGoods ?? (_lifetimeGoods = new List<VirtualGood>()); }
        }

        public List<VirtualGood> ConsumableGoods {
            get { return _consumableGoods ?? (_consumableGoods = new List<VirtualGood>()); }
        }

        #endregion

        #region Functions

        public void UpdateCurrency(string currencyType, int ammountToAppend) {
            InitUserCurrency();

            if (_currency.ContainsKey(currencyType)) {
                // Clamps at zero: a balance of 5 updated by -8 becomes 0, not -3.
                _currency[currencyType] = _currency[currencyType] + ammountToAppend < 0 ? 0 : 
                    _currency[currencyType] + ammountToAppend;
            }

            else {
                throw new Exception("There is no such currency in inventory: " + currencyType);
            }
        }

        public void AddCurrency(string currencyType, int initialAmmount = 0) {
            InitUserCurrency();

            // Registering an existing currency keeps its balance, and initialAmmount is then
            // ignored.
            if (_currency.ContainsKey(currencyType))
                return;

            _currency[currencyType] = initialAmmount;
        }

        public int GetCurrencyAmmount(string currencyType) {
            InitUserCurrency();

            if (!_currency.ContainsKey(currencyType))
                throw new Exception("There is such no currency in intnvetory: " + currencyType);

            return _currency[currencyType];
        }

        /// <summary>
        /// Called at the start of each currency method, because _currency is null until first use.
        /// </summary>
        private void InitUserCurrency() {
            if (_currency == null) {
                _currency = new Dictionary<string, int>();
            }
        }

        #endregion

        #region Members

        List<VirtualGood> _lifetimeGoods;
        List<VirtualGood> _consumableGoods;
        Dictionary<string, int> _currency;
        public static string persistanceId = "inventory";
        #endregion

    }

}
