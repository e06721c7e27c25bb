// The data access of the business objects imports this namespace; its types
// (ConnectionString, OleDbErrors) are declared in TorsaTo.Stash.Library.
namespace TorsaTo.Stash.AccessLibrary
{
}
