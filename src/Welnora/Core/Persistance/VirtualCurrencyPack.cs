/*
 * Virtual item holding a currency type and an amount.
 */
using UnityEngine;

namespace Welnora.Core.Persistance {
	public class VirtualCurrencyPack : VirtualItem {
		protected string currencyType;
		protected double ammount;
	}
}
