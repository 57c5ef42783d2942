/*
 * Purchasable variant that adds a private storeId string.
 */
using UnityEngine;
namespace Welnora.Core.Persistance {
	public class IAPProduct : Purchasable {
		private string storeId;
	}
}
