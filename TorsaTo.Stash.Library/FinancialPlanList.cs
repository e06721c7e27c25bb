using System;
using System.Data.OleDb;
using System.IO;
using CSLA;

namespace TorsaTo.Stash.Library
{
	/// <summary>
	/// List of FinancialPlan objects
	/// </summary>
    [Serializable]
    public class FinancialPlanList : ReadOnlyCollectionBase
    {

		#region Constructors

		private FinancialPlanList() {/*Prevent direct creation*/}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// Gets a specific item from the list
		/// </summary>
		/// <value></value>
		public FinancialPlan this[int index]
		{
			get{ return (FinancialPlan)List[index]; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Returns true if the item is in the list
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		public bool Contains(FinancialPlan item)
		{
			foreach (FinancialPlan test in List)
				if (test.Equals(item))
					return true;
			return false;
		}

		#endregion // Methods

		#region Factory Methods

		/// <summary>
		/// Factory method. Gets the list of FinancialPlan objects
		/// </summary>
		/// <returns></returns>
		public static FinancialPlanList GetFinancialPlans()
		{
			return (FinancialPlanList)CSLA.DataPortal.Fetch(new Criteria());
		}

		#endregion // Factory Methods

		#region Data Access Portal

		/// <summary>
		/// Called by CSLA .NET when returning rows to the
		/// factory Fetch() method.
		/// </summary>
		/// <param name="criteria">The criteria object.</param>
		protected override void DataPortal_Fetch(object criteria) 
		{
			// The base collection rejects changes while locked, so it is opened here only for
			// loading and locked again at the end.
			this.locked = false;
            // Files with the ".spf" extension are renamed to ".sfp" first, so both end up in the
            // list. Example: "./a.spf" becomes "./a.sfp". File.Move throws if the target name
            // already exists.
            string[] old = Directory.GetFiles(".", "*.spf");
            foreach (string f in old)
            {
                string newf = f.Substring(0, f.Length - 4) + ".sfp";
                File.Move(f, newf);
            }
            // Only the current working directory is searched. Each plan is loaded by bare file
            // name, so it must resolve against that same directory.
            string[] files = Directory.GetFiles(".", "*.sfp");
            foreach (string f in files)
            {
                FileInfo fileinfo = new FileInfo(f);
                List.Add(FinancialPlan.GetFinancialPlan(fileinfo.Name));
            }
            this.locked = true;
		}


		#endregion

        #region Nested Classes

        [Serializable]
        private class Criteria
        {
            public Criteria()
            {
            }
        }

        #endregion
    }
}
