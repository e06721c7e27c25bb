/*
 * Host of the open plan: its data, each named module, switching between modules, and closing.
 */
namespace TorsaTo.Stash.UserInterface.Interfaces
{
	internal interface IPlan
	{
		IData Data {get;}
		void DisplayModule(string moduleName);
		IStashModule Home{get;}
		IStashModule Budget{get;}
		IStashModule MyStash{get;}
		ICashFlow MyCashFlow{get;}		
		IStashModule Analysis{get;}
		IStashModule Tools{get;}
		void Close();
	}
}
