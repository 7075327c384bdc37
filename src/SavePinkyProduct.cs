/// <summary>
/// Stores a product's identifier, title, description, raw price and display-formatted price as
/// strings, exactly as passed to the constructor.
/// </summary>
public class SavePinkyProduct
{
	public string productIdentifier;
	public string title;
	public string description;
	public string price;
	public string formattedPrice;

	public SavePinkyProduct(string _productId, string _title, string _description, string _price, string _formattedPrice)
	{
		productIdentifier = _productId;
		title = _title;
		description = _description;
		price = _price;
		formattedPrice = _formattedPrice;
	}
}
