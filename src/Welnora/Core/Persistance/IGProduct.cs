/*
 * Purchasable variant that adds a private currencyType string.
 */
using UnityEngine;
namespace Welnora.Core.Persistance {
	public class IGProduct : Purchasable {
		private string currencyType;
	}
}
