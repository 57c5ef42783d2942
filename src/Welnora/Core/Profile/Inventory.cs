/*
 * Player-facing currency operations on top of the profile's InventoryData. Give and Take both
 * route through UpdateCurrency, which changes the balance, saves the inventory through the profile
 * and then raises CurrencyBalanceChanged with the currency name.
 */
using Welnora.Core.Persistance;
using System;

namespace Welnora.Core.Profile {
    public class Inventory : StateManager {

        #region Constructors

        protected Inventory(UserProfile userProfile) : base(userProfile) {
            // Runs during construction, before any subclass constructor body, so overrides cannot
            // rely on fields those bodies set.
            SetupCurrencies();
        }

        protected virtual void SetupCurrencies() {
        }

        #endregion

        #region Events

        /// <summary>
        /// Starts as a no-op, so invoking it is fine when there are no listeners.
        /// </summary>
        public static Action<string> CurrencyBalanceChanged = (a) => { };

        #endregion

        #region Functions

        public void GiveCurrency(string currencyType, int ammount) {
            UpdateCurrency(currencyType, ammount);
        }

        public void TakeCurrency(string currencyType, int ammount) {
            // InventoryData clamps at zero, so taking more than the balance leaves 0 rather than
            // failing.
            UpdateCurrency(currencyType, -ammount);
        }

        private void UpdateCurrency(string currencyType, int ammount) {
            var data = _userProfile.GetPersitable<InventoryData>();
            // Throws for an unregistered currency, in which case nothing is saved and no event is
            // raised.
            data.UpdateCurrency(currencyType, ammount);
            SaveState();

            CurrencyBalanceChanged(currencyType);
        }

        public int GetCurrencyBalance(string currencyType) {
            var data = _userProfile.GetPersitable<InventoryData>();
            return data.GetCurrencyAmmount(currencyType);
        }
        override protected void SaveState() {
            _userProfile.SavePersistable<InventoryData>();

        }
        #endregion
    }
}
