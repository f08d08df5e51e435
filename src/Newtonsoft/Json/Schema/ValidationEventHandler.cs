/*
 * Callback signature invoked with the validation details raised during schema checks.
 */
namespace Newtonsoft.Json.Schema {
	
	
	public delegate void ValidationEventHandler(object sender, ValidationEventArgs e);
}
