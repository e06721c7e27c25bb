// Stands in for the licence server that would accept a Stash key.
// The server can't be had, so this replacement refuses every key.
namespace Licensing
{
	public class LicenseServer
	{
		/// <summary>
		/// Asks the server whether the key registers the product: always refused.
		/// </summary>
		public bool ValidateKey(string product, string key)
		{
			return false;
		}
	}
}
