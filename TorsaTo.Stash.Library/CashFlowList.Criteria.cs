/*
 * Carries the file, the object that selects the cash flows (a Budget, an Item or an Account) and
 * the inclusive date range through the data portal to CashFlowList.DataPortal_Fetch.
 */
using System;
using System.Data.OleDb;

using CSLA;

using TorsaTo.Stash.AccessLibrary;

namespace TorsaTo.Stash.Library
{
    public partial class CashFlowList
    {
        #region Criteria

        [Serializable()]
        private class Criteria
        {
            public string Filename;
            public Object Identifier;
            public DateTime StartDate;
            public DateTime EndDate;

            public Criteria(string filename, Object identifier, DateTime startDate, DateTime endDate)
            {
                Filename = filename;
                Identifier = identifier;
                StartDate = startDate;
                EndDate = endDate;
            }
        }
        #endregion
    }
}
