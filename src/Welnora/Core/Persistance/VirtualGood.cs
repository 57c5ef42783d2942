/*
 * Virtual item holding a protected count.
 */
using UnityEngine;
namespace Welnora.Core.Persistance {
	public class VirtualGood : VirtualItem {
		protected int count;
	}
}
