/*
 * Represents one actual cash movement tied to a budget item, with a date, an amount, a description
 * and an optional source and target account. It is stored in the CashFlow table of the file named
 * at construction. GetCashFlow builds an object from the current reader row and marks it stored,
 * NewCashFlow gives an unsaved one, and the setters call MarkDirty only on real changes. An empty
 * Guid stands for a missing account in memory and for a database NULL on disk, in both directions.
 * DataPortal_Update chooses delete, insert or update from the IsDeleted and IsNew flags, and
 * identity, equality and hashing all use the Id.
 */
using System;
using System.Data;
using System.Data.OleDb;

using CSLA;

using TorsaTo.Stash.AccessLibrary;

namespace TorsaTo.Stash.Library
{
    [Serializable()]
    public class CashFlow : BusinessBase
    {
        #region Fields
        //the file the budget is stored in.
        private string _Filename = string.Empty;

        /// <summary>
        /// A new object gets a fresh key; Fetch replaces it with the stored key.
        /// </summary>
        private Guid _Id = Guid.NewGuid();
        private Guid _Item = Guid.Empty;
        private DateTime _Date = DateTime.Now.Date;
        private decimal _Amount = 0;
        private string _Description = string.Empty;

        /// <summary>
        /// Guid.Empty means there is no account on this side of the movement; it is written as NULL
        /// and read back from NULL.
        /// </summary>
        private Guid _AccountOut = Guid.Empty;
        private Guid _AccountIn = Guid.Empty;
        #endregion

        #region Constructors

        /// <summary>
        /// Private so that objects come from NewCashFlow or GetCashFlow; the filename is the file
        /// that DataPortal_Update opens.
        /// </summary>
        private CashFlow(string filename)
        {
            _Filename = filename;
        }

        #endregion

        #region Public Properties
        public Guid Id
        {
            get
            {
                return _Id;
            }
        }

        public Guid Item
        {
            get
            {
                return _Item;
            }

            set
            {
                if (_Item != value)
                {
                    _Item = value;
                    base.MarkDirty();
                }
            }
        }

        public DateTime Date
        {
            get
            {
                return _Date;
            }
            set
            {
                // Only the date part counts, so a new time on the same day neither changes the
                // value nor marks the object dirty.
                if (_Date != value.Date)
                {
                    _Date = value.Date;
                    base.MarkDirty();
                }
            }
        }

        public decimal Amount
        {
            get
            {
                return _Amount;
            }

            set
            {
                if (_Amount != value)
                {
                    _Amount = value;
                    base.MarkDirty();
                }
            }
        }

        public string Description
        {
            get
            {
                return _Description;
            }

            set
            {
                // Null becomes an empty string, so the field is never null.
                if (value == null)
                {
                    value = string.Empty;
                }

                if (_Description != value)
                {
                    _Description = value;
                    base.MarkDirty();
                }
            }
        }

        public Guid AccountOut
        {
            get
            {
                return _AccountOut;
            }

            set
            {
                if (_AccountOut != value)
                {
                    _AccountOut = value;
                    base.MarkDirty();
                }
            }
        }

        public Guid AccountIn
        {
            get
            {
                return _AccountIn;
            }

            set
            {
                if (_AccountIn != value)
                {
                    _AccountIn = value;
                    base.MarkDirty();
                }
            }
        }

        #endregion
        #region Public Methods

        public override string ToString()
        {
            //Returns a string that identifies this object.
            return (_Id.ToString());
        }

        /// <summary>
        /// Objects with equal Ids are equal even if their other fields differ, which matches
        /// GetHashCode below.
        /// </summary>
        public bool Equals(CashFlow obj)
        {
            return _Id.Equals(obj.Id);
        }

        public static bool Equals(object objA, object objB)
        {
            return ((objA is CashFlow) && (objB is CashFlow) && ((CashFlow)objA).Equals((CashFlow)objB));
        }

        public override bool Equals(object obj)
        {
            return (obj is CashFlow && this.Equals((CashFlow)obj));
        }

        public override int GetHashCode()
        {
            return _Id.GetHashCode();
        }
        #endregion

        #region Criteria
        [Serializable()]
        private class Criteria
        {
            public Criteria()
            {
            }
        }

        #endregion

        #region Factory Methods

        public static CashFlow NewCashFlow(string filename)
        {
            return new CashFlow(filename);
        }

        /// <summary>
        /// CashFlowList calls this for each row it keeps. The reader must be on a row laid out as
        /// Id, Item, Date, Amount, Description, AccountOut, AccountIn.
        /// </summary>
        internal static CashFlow GetCashFlow(string filename, IDataReader dr)
        {
            CashFlow item = new CashFlow(filename);
            item.Fetch(dr);
            return item;
        }

        /// <summary>
        /// Reads by ordinal, so this order must match the SELECT in CashFlowList. The time is cut
        /// from the date and the description is trimmed.
        /// </summary>
        private void Fetch(IDataReader dr)
        {
            _Id = dr.GetGuid(0);

            _Item = dr.GetGuid(1);

            _Date = dr.GetDateTime(2).Date;
            _Amount = dr.GetDecimal(3);
            _Description = dr.GetString(4).Trim();

            // AccountOut and AccountIn may be NULL, and GetGuid cannot read a NULL, so the check
            // comes first and maps NULL to Guid.Empty.
            if (dr.IsDBNull(5))
            {
                _AccountOut = Guid.Empty;
            }
            else
            {
                _AccountOut = dr.GetGuid(5);
            }

            if (dr.IsDBNull(6))
            {
                _AccountIn = Guid.Empty;
            }
            else
            {
                _AccountIn = dr.GetGuid(6);
            }

            //Mark old.
            this.MarkOld();
        }

        #endregion
        #region Data Access Code

        //SAVE Code
        protected override void DataPortal_Update()
        {
            using (OleDbConnection cn = new OleDbConnection(ConnectionString.GetConnectionString(_Filename)))
            {
                cn.Open();

                using (OleDbCommand cm = cn.CreateCommand())
                {
                    //If this object is being deleted, but is not new, delete the record.
                    if (this.IsDeleted)
                    {
                        // Only an object that is already stored has a row to delete; an unsaved
                        // object that is marked deleted just skips the command.
                        if (!base.IsNew)
                        {
                            cm.CommandText = "DELETE FROM [CashFlow] WHERE [Id]=?";
                            cm.Parameters.Add("@Id", OleDbType.Guid).Value = _Id;
                            cm.ExecuteNonQuery();
                        }

                        // The object is marked new afterwards, so a later save of the
                        // still-deleted object skips the DELETE.
                        this.MarkNew();
                    }
                    else
                    {
                        if (this.IsNew)
                        {
                            // OleDb fills '?' placeholders by position, so the parameters are
                            // added in exactly the column order listed here.
                            cm.CommandText = "INSERT INTO [CashFlow]([Id],[Item],[Date],[Amount],[Description],[AccountOut],[AccountIn]) VALUES(?,?,?,?,?,?,?)";

                            cm.Parameters.Add("@Id", OleDbType.Guid).Value = _Id;
                            cm.Parameters.Add("@Item", OleDbType.Guid).Value = _Item;
                            cm.Parameters.Add("@Date", OleDbType.Date).Value = _Date;
                            cm.Parameters.Add("@Amount", OleDbType.Decimal).Value = _Amount;
                            cm.Parameters.Add("@Description", OleDbType.VarWChar, 30).Value = _Description;

                            // Built as a separate parameter so that its value can be DBNull when
                            // no account is set, which matches how Fetch reads NULL back as
                            // Guid.Empty.
                            OleDbParameter AccountOut = new OleDbParameter("@AccountOut", OleDbType.Guid);
                            if (_AccountOut == Guid.Empty)
                            {
                                AccountOut.Value = DBNull.Value;
                            }
                            else
                            {
                                AccountOut.Value = _AccountOut;
                            }
                            cm.Parameters.Add(AccountOut);

                            OleDbParameter AccountIn = new OleDbParameter("@AccountIn", OleDbType.Guid);
                            if (_AccountIn == Guid.Empty)
                            {
                                AccountIn.Value = DBNull.Value;
                            }
                            else
                            {
                                AccountIn.Value = _AccountIn;
                            }
                            cm.Parameters.Add(AccountIn);
                        }
                        else
                        {
                            // Id is added last because it fills the WHERE placeholder that follows
                            // the six SET values.
                            cm.CommandText = "UPDATE [CashFlow] SET [Item]=?,[Date]=?,[Amount]=?,[Description]=?,[AccountOut]=?,[AccountIn]=? WHERE [Id]=?";

                            cm.Parameters.Add("@Item", OleDbType.Guid).Value = _Item;
                            cm.Parameters.Add("@Date", OleDbType.Date).Value = _Date;
                            cm.Parameters.Add("@Amount", OleDbType.Decimal).Value = _Amount;
                            cm.Parameters.Add("@Description", OleDbType.VarWChar, 30).Value = _Description;

                            OleDbParameter AccountOut = new OleDbParameter("@AccountOut", OleDbType.Guid);
                            if (_AccountOut == Guid.Empty)
                            {
                                AccountOut.Value = DBNull.Value;
                            }
                            else
                            {
                                AccountOut.Value = _AccountOut;
                            }
                            cm.Parameters.Add(AccountOut);

                            OleDbParameter AccountIn = new OleDbParameter("@AccountIn", OleDbType.Guid);
                            if (_AccountIn == Guid.Empty)
                            {
                                AccountIn.Value = DBNull.Value;
                            }
                            else
                            {
                                AccountIn.Value = _AccountIn;
                            }
                            cm.Parameters.Add(AccountIn);

                            cm.Parameters.Add("@Id", OleDbType.Guid).Value = _Id;
                        }
                        //Update the table
                        cm.ExecuteNonQuery();

                        //Mark old, because the data was just saved.
                        this.MarkOld();
                    }
                }
            }
        }
        #endregion
    }
}
