/*
 * Maps a purchase product row: the index, a Google Play id, an App Store id, a product type and a
 * price kept as a string.
 */
using UnityEngine.Purchasing;

namespace ClientCore{
	public class TableIAP : TableInterface {
		
		
		public int m_ID;
		public string idGooglePlayStore;
		public string idAppleStore;
		public ProductType productType;
		public string price;

		public TableIAP () {

		}

		public override void MapData(ISerializer s)
		{
		m_ID = MapIndex (s);
		s.Parse (ref idGooglePlayStore);
		s.Parse (ref idAppleStore);
			int iProductType = 0; //need to cast into UnityEngine.Purchasing.ProductType productType;
			s.Parse(ref iProductType);
			// The stored integer is cast to Unity's ProductType, where 0 is Consumable, 1
			// NonConsumable and 2 Subscription. C# does not range-check the cast, so any other
			// number passes through as an unnamed enum value.
			productType = (ProductType)iProductType;
		s.Parse (ref price);
		}
	}
}
