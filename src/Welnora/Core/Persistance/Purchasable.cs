/*
 * Base for buyable products; holds id, name, description, price and items, and exposes only Id
 * publicly.
 */
using System.Collections.Generic;

namespace Welnora.Core.Persistance {
	public class Purchasable {

		public string Id {
			get { return this._id; }
		}

		protected string _id;
		protected string name;
		protected string description;
		protected double price;
		protected List<VirtualItem> items;

	}
}
