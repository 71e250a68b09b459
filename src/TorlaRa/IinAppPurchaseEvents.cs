namespace TorlaRa{
	/// <summary>
	/// The listener that PurchaseItem's caller hands in; told of a purchase once it is consumed.
	/// </summary>
	public interface IinAppPurchaseEvents {
		void PurchaseSuccessful(string sku);
	}
}
