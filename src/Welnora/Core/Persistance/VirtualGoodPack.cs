/*
 * Virtual item pairing a good id with a pack size.
 */
using UnityEngine;
using Welnora.Core.Persistance;

namespace Welnora.Core.Persistance {
	public class VirtualGoodPack : VirtualItem {
		protected string goodId;
		protected int packSize;
	}
}
