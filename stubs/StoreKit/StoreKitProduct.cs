// Stand-in for the iOS StoreKit plug-in's product, as the store's product list hands it on. Not the plug-in's code.
public class StoreKitProduct
{
	public string productIdentifier, title, price;

	public override string ToString() { return productIdentifier + ": " + title + ", " + price; }
}
