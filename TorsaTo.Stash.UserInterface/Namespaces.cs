// Namespaces that the user interface's files import and use nothing from.
namespace TorsaTo.Stash.Library.Exceptions
{
}

namespace TorsaTo.Stash.UserInterface.DataSetUI
{
}

namespace TorsaTo.Stash.UserInterface.Navigation
{
}
