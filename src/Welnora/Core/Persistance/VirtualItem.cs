/*
 * Base item type with protected id, name and description.
 */
using UnityEngine;
namespace Welnora.Core.Persistance {
	public class VirtualItem {
		protected string id;
		protected string name;
		protected string description;
	} 
}
