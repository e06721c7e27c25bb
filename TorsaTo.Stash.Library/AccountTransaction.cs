/*
 * Represents one dated amount posted against an account, stored as a row in the
 * AccountTransactions table of the database file named at construction. NewAccountTransaction
 * gives an unsaved object, while GetAccountTransaction copies the current row of an open reader
 * and marks the object as already stored. The property setters normalise their input and call
 * MarkDirty only when the value really changes, so an unchanged object stays clean.
 * DataPortal_Update chooses delete, insert or update from the IsDeleted and IsNew flags, then
 * resets those flags once the command has run.
 */
using System;
using System.Data;
using System.Data.OleDb;

using CSLA;

using TorsaTo.Stash.AccessLibrary;

namespace TorsaTo.Stash.Library
{
    [Serializable()]
    public class AccountTransaction : BusinessBase
    {
        //Fields
        private string m_Filename;
        /// <summary>
        /// A new object gets a fresh Guid as its row key; Fetch overwrites it with the stored key
        /// so that later updates and deletes reach the existing row.
        /// </summary>
        private Guid m_Id = Guid.NewGuid();
        private Guid m_Account = Guid.Empty;
        /// <summary>
        /// Defaults to today with the time cut off; the Date setter and Fetch keep this whole-day
        /// form.
        /// </summary>
        private DateTime m_Date = DateTime.Now.Date;
        private decimal m_Amount = 0;
        private string m_Description = string.Empty;

        /// <summary>
        /// Private so that objects come only from the factory methods; the filename is kept so the
        /// save can build its connection string.
        /// </summary>
        private AccountTransaction(string filename)
        {
            m_Filename = filename;
        }

        public Guid Id
        {
            get
            {
                return m_Id;
            }
        }

        public Guid Account
        {
            get
            {
                return m_Account;
            }

            set
            {
                if (value != m_Account)
                {
                    m_Account = value;
                    base.MarkDirty();
                }
            }
        }

        public DateTime Date
        {
            get
            {
                return m_Date;
            }

            set
            {
                // The time of day is dropped before the comparison, so setting a later hour on the
                // stored day changes nothing and leaves the object clean.
                value = value.Date;
                if (value != m_Date)
                {
                    m_Date = value;
                    base.MarkDirty();
                }
            }
        }

        public decimal Amount
        {
            get
            {
                return m_Amount;
            }

            set
            {
                if (value != m_Amount)
                {
                    m_Amount = value;
                    base.MarkDirty();
                }
            }
        }

        public string Description
        {
            get
            {
                return m_Description;
            }

            set
            {
                // Null is stored as an empty string, so the field is never null, and assigning
                // null to an empty description does not mark the object dirty.
                if (value == null)
                {
                    value = string.Empty;
                }

                if (value != m_Description)
                {
                    m_Description = value;
                    base.MarkDirty();
                }
            }
        }

        public override string ToString()
        {
            //Return a string, which identifies this object.
            return base.ToString();
        }

        public bool Equals(AccountTransaction obj)
        {
            return false;
        }

        public static bool Equals(object objA, object objB)
        {
            //Chances are you won't need this function, but it is here for completeness.
            return ((objA is AccountTransaction) && (objB is AccountTransaction) && ((AccountTransaction)objA).Equals((AccountTransaction)objB));
        }

        public override bool Equals(object obj)
        {
            return (obj is AccountTransaction && this.Equals((AccountTransaction)obj));
        }

        public override int GetHashCode()
        {
            //To allow full compliance, we must override this method.
            return base.GetHashCode();
        }

        #region Factory Methods

        public static void DeleteAccountTransaction()
        {
            DataPortal.Delete(new Criteria());
        }

        public static AccountTransaction NewAccountTransaction(string filename)
        {
            return new AccountTransaction(filename);
        }

        /// <summary>
        /// AccountTransactionList calls this while it reads rows. The reader must already be
        /// positioned on a row whose columns come in the order Id, Account, Date, Amount,
        /// Description.
        /// </summary>
        internal static AccountTransaction GetAccountTransaction(string filename, IDataReader dr)
        {
            AccountTransaction item = new AccountTransaction(filename);
            item.Fetch(dr);
            return item;
        }

        /// <summary>
        /// Reads by ordinal, so the SELECT that produced the reader must keep this column order.
        /// The stored date is cut to midnight and the description is trimmed of surrounding blanks.
        /// MarkOld records that the object mirrors a stored row, so the next save runs an UPDATE
        /// rather than an INSERT.
        /// </summary>
        private void Fetch(IDataReader dr)
        {
            m_Id = dr.GetGuid(0);
            m_Account = dr.GetGuid(1);
            m_Date = dr.GetDateTime(2).Date;
            m_Amount = dr.GetDecimal(3);
            m_Description = dr.GetString(4).Trim();

            //Mark old.
            this.MarkOld();
        }

        #endregion

        #region Data Access Code

        //SAVE Code
        protected override void DataPortal_Update()
        {
            // Each save opens its own connection to the file given at construction, and the
            // connection is disposed when the block ends.
            using (OleDbConnection cn = new OleDbConnection(ConnectionString.GetConnectionString(m_Filename)))
            {
                cn.Open();

                using (OleDbCommand cm = cn.CreateCommand())
                {
                    //If this object is being deleted, but is not new, delete the record.
                    if (this.IsDeleted)
                    {
                        // An object that was never stored has no row to remove, so only a stored
                        // object issues the DELETE.
                        if (!base.IsNew)
                        {
                            cm.CommandText = "DELETE FROM [AccountTransactions] WHERE [Id]=?";
                            cm.Parameters.Add("@Id", OleDbType.Guid).Value = m_Id;
                            cm.ExecuteNonQuery();
                        }

                        // After the delete the object counts as not stored, so a later save of the
                        // still-deleted object skips the DELETE.
                        this.MarkNew();
                    }
                    else
                    {
                        if (this.IsNew)
                        {
                            // OleDb binds '?' placeholders by position, not by name, so the
                            // parameters must be added in the same order as the column list.
                            cm.CommandText = "INSERT INTO [AccountTransactions]([Id],[Account],[Date],[Amount],[Description]) VALUES(?,?,?,?,?)";
                            cm.Parameters.Add("@Id", OleDbType.Guid).Value = m_Id;
                            cm.Parameters.Add("@Account", OleDbType.Guid).Value = m_Account;
                            cm.Parameters.Add("@Date", OleDbType.Date).Value = m_Date;
                            cm.Parameters.Add("@Amount", OleDbType.Decimal).Value = m_Amount;
                            cm.Parameters.Add("@Description", OleDbType.VarWChar).Value = m_Description;
                        }
                        else
                        {
                            // Id is added last here because it fills the WHERE placeholder that
                            // follows the four SET values.
                            cm.CommandText = "UPDATE [AccountTransactions] SET [Account]=?,[Date]=?,[Amount]=?,[Description]=? WHERE [Id]=?";
                            cm.Parameters.Add("@Account", OleDbType.Guid).Value = m_Account;
                            cm.Parameters.Add("@Date", OleDbType.Date).Value = m_Date;
                            cm.Parameters.Add("@Amount", OleDbType.Decimal).Value = m_Amount;
                            cm.Parameters.Add("@Description", OleDbType.VarWChar).Value = m_Description;
                            cm.Parameters.Add("@Id", OleDbType.Guid).Value = m_Id;
                        }
                        //Update the table
                        cm.ExecuteNonQuery();
                        //Mark old, because the data was just saved.
                        this.MarkOld();
                    }
                }
            }
        }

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
