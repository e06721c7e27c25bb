/*
 * Stores one dated entry with an optional replacement date, an amount of a given type and up to
 * three account links, as a child business object, together with the collection that holds these
 * entries for a Schedule. Property setters record changes through MarkDirty. Fetch loads an entry
 * from a data reader in a fixed column order, and Update writes it inside the caller's OleDb
 * transaction, choosing DELETE, INSERT or UPDATE from its IsDeleted and IsNew flags. The list's
 * Update saves its removed items first, then its live ones, in the same transaction. Guid.Empty
 * and a null NewDate map to database NULL in both directions.
 */
using System;
using CSLA;
using System.Data;
using System.Data.OleDb;

namespace TorsaTo.Stash.Library
{
    [Serializable()]
    public class ScheduleException : BusinessBase
    {
        #region Business Methods

        /// <summary>
        /// A new object gets a fresh Id here, and Fetch overwrites it with the stored one; Equals
        /// and the DELETE/UPDATE statements all key on this value.
        /// </summary>
        private Guid _Id = Guid.NewGuid();
        /// <summary>
        /// Defaults to today with the time cut off, so a new entry starts at midnight of the
        /// current day.
        /// </summary>
        private DateTime _Date = DateTime.Now.Date;
        /// <summary>
        /// Null means no replacement date, and it is written as NULL.
        /// </summary>
        private SmartDate _NewDate = null;
        private ScheduleAmountType _AmountType;
        private decimal _Amount;
        /// <summary>
        /// Guid.Empty here and in the two account fields below means no account; Update writes it
        /// as NULL and Fetch turns NULL back into Guid.Empty.
        /// </summary>
        private Guid _AmountAccount;
        private Guid _AccountOut;
        private Guid _AccountIn;
        
        public Guid Id
        {
            get { return _Id; }
        }

        public DateTime Date
        {
            get { return _Date; }
            // Truncating before the comparison means that a value on the same day at another time
            // counts as no change, so 14:30 and 09:00 of one day leave the object clean.
            set
            {
                // get rid of time - we only care about dates
                value = value.Date;
                if (_Date != value)
                {
                    _Date = value;
                    MarkDirty();

                }
            }
        }

        public SmartDate NewDate
        {
            get { return _NewDate; }
            // A null value clears the replacement date; a non-null value is rebuilt from its date
            // part only, so any time of day is dropped.
            set
            {
                // get rid of time - we only care about dates
                if (value != null)
                    value = new SmartDate(value.Date.Date);
                if (_NewDate != value)
                {
                    _NewDate = value;
                    MarkDirty();
                }
            }
        }

        public ScheduleAmountType AmountType
        {
            get { return _AmountType; }
            set
            {
                if (_AmountType != value)
                {
                    _AmountType = value;
                    MarkDirty();
                }
            }
        }

        public decimal Amount
        {
            get { return _Amount; }
            set
            {
                if (_Amount != value)
                {
                    _Amount = value;
                    MarkDirty();
                }
            }
        }

        public Guid AmountAccount
        {
            get { return _AmountAccount; }
            set
            {
                if (_AmountAccount != value)
                {
                    _AmountAccount = value;
                    MarkDirty();
                }
            }
        }

        public Guid AccountOut
        {
            get { return _AccountOut; }
            set
            {
                if (_AccountOut != value)
                {
                    _AccountOut = value;
                    MarkDirty();
                }
            }
        }

        public Guid AccountIn
        {
            get { return _AccountIn; }
            set
            {
                if (_AccountIn != value)
                {
                    _AccountIn = value;
                    MarkDirty();
                }
            }
        }

        public override string ToString()
        {
            return base.ToString();
        }

        /// <summary>
        /// True if the object to which this method is being
        /// applied has the same Id as the object in the
        /// 'obj' parameter.
        /// </summary>
        public bool Equals(ScheduleException obj)
        {
            // Identity is the Id alone, so two separate instances loaded from the same row count
            // as equal; the list's Contains and IndexOf call this overload. A null argument
            // throws, because its field is read.
            return obj._Id.Equals(_Id);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion

        #region Factory Methods

        /// <summary>
        /// Creates an unsaved entry: IsNew stays set, so the first Update issues an INSERT.
        /// </summary>
        internal static ScheduleException NewScheduleException()
        {
            return new ScheduleException();
        }

        /// <summary>
        /// Expects a reader already positioned on a row; Fetch reads that row and marks the result
        /// as saved.
        /// </summary>
        internal static ScheduleException GetScheduleException(IDataReader dr)
        {
            ScheduleException it = new ScheduleException();
            it.Fetch(dr);
            return it;
        }

        private ScheduleException()
        { 
            // Flags the entry as owned by a parent collection, so it is saved through
            // ScheduleExceptionList.Update inside the parent's transaction rather than on its own.
            MarkAsChild();
        }

        /// <summary>
        /// Reads by position, so the query must return Id, Date, NewDate, AmountType, Amount,
        /// AmountAccount, AccountOut and AccountIn in exactly that order.
        /// </summary>
        private void Fetch(IDataReader dr)
        {
            // Value properties
            int i = 0;
            _Id = dr.GetGuid(i++);
            _Date = dr.GetDateTime(i++).Date;
            // The i++ inside IsDBNull moves past the column before its value is read, so the value
            // is taken at i - 1; for NewDate, IsDBNull checks column 2, leaves i at 3, and
            // GetDateTime reads column 2.
            if (dr.IsDBNull(i++))
                _NewDate = null;
            else
                _NewDate = new SmartDate(dr.GetDateTime(i - 1).Date);
            // The enum is stored as its integer value, so 0 is Fixed, 1 Percent and 2 Interest,
            // following the order of ScheduleAmountType.
            _AmountType = (ScheduleAmountType)dr.GetInt32(i++);
            _Amount = dr.GetDecimal(i++);

            if (dr.IsDBNull(i++))
                _AmountAccount = Guid.Empty;
            else
                _AmountAccount = dr.GetGuid(i - 1);

            if (dr.IsDBNull(i++))
                _AccountOut = Guid.Empty;
            else
                _AccountOut = dr.GetGuid(i - 1);

            if (dr.IsDBNull(i++))
                _AccountIn = Guid.Empty;
            else
                _AccountIn = dr.GetGuid(i - 1);

            // Clears the new and dirty flags, so a later Update issues an UPDATE and not an
            // INSERT.
            MarkOld();
        }

        /// <summary>
        /// Uses the transaction's own connection, so the caller must pass an open transaction; a
        /// deleted entry is removed, a new one inserted, and any other one updated.
        /// </summary>
        internal void Update(OleDbTransaction transaction) 
        {
            using (OleDbCommand command = transaction.Connection.CreateCommand())
            {
                command.Transaction = transaction;

                // A deleted entry that is still new never reached the database, so no SQL runs;
                // MarkNew is still called so its state matches a row that does not exist.
                if (IsDeleted)
                {
                    if (!IsNew)
                    {
                        // delete the object
                        command.CommandText = "DELETE FROM ScheduleExceptions WHERE Id=?";
                        command.Parameters.Add("@Id", OleDbType.Guid).Value = _Id;
                        command.ExecuteNonQuery();
                    }

                    // the object no longer exists in the database
                    MarkNew();
                }
                else
                {
                    if (IsNew)
                    {
                        // create the object
                        command.CommandText =
                               @"INSERT INTO ScheduleExceptions(Id,[Date],NewDate,AmountType,Amount,AmountAccount,AccountOut,AccountIn) VALUES(?,?,?,?,?,?,?,?)";
                        // OleDb binds the ? placeholders by position and ignores the names, so the
                        // parameters must be added in the same order as the column list.
                        command.Parameters.Add("@Id", OleDbType.Guid).Value = _Id;
                        command.Parameters.Add("@Date", OleDbType.Date).Value = _Date;

                        // NULL is sent as DBNull.Value; a null SmartDate is not sent as a value.
                        if (_NewDate == null)
                            command.Parameters.Add("@NewDate", OleDbType.Date).Value = DBNull.Value;
                        else
                            command.Parameters.Add("@NewDate", OleDbType.Date).Value = _NewDate.Date;

                        command.Parameters.Add("@AmountType", OleDbType.Integer).Value = (int)_AmountType;
                        command.Parameters.Add("@Amount", OleDbType.Decimal).Value = _Amount;

                        if (_AmountAccount == Guid.Empty)
                            command.Parameters.Add("@AmountAccount", OleDbType.Guid).Value = DBNull.Value;
                        else
                            command.Parameters.Add("@AmountAccount", OleDbType.Guid).Value = _AmountAccount;

                        if (_AccountOut == Guid.Empty)
                            command.Parameters.Add("@AccountOut", OleDbType.Guid).Value = DBNull.Value;
                        else
                            command.Parameters.Add("@AccountOut", OleDbType.Guid).Value = _AccountOut;

                        if (_AccountIn == Guid.Empty)
                            command.Parameters.Add("@AccountIn", OleDbType.Guid).Value = DBNull.Value;
                        else
                            command.Parameters.Add("@AccountIn", OleDbType.Guid).Value = _AccountIn;
                    }
                    else
                    {
                        // update the object
                        command.CommandText =
                                @"UPDATE ScheduleExceptions SET [Date]=?,NewDate=?,AmountType=?,Amount=?,AmountAccount=?,AccountOut=?,AccountIn=? WHERE Id=?";
                        // Id is added last here, after the seven SET values, because WHERE Id=? is
                        // the final placeholder in the statement.
                        command.Parameters.Add("@Date", OleDbType.Date).Value = _Date;

                        if (_NewDate == null)
                            command.Parameters.Add("@NewDate", OleDbType.Date).Value = DBNull.Value;
                        else
                            command.Parameters.Add("@NewDate", OleDbType.Date).Value = _NewDate.Date;

                        command.Parameters.Add("@AmountType", OleDbType.Integer).Value = (int)_AmountType;
                        command.Parameters.Add("@Amount", OleDbType.Decimal).Value = _Amount;

                        if (_AmountAccount == Guid.Empty)
                            command.Parameters.Add("@AmountAccount", OleDbType.Guid).Value = DBNull.Value;
                        else
                            command.Parameters.Add("@AmountAccount", OleDbType.Guid).Value = _AmountAccount;

                        if (_AccountOut == Guid.Empty)
                            command.Parameters.Add("@AccountOut", OleDbType.Guid).Value = DBNull.Value;
                        else
                            command.Parameters.Add("@AccountOut", OleDbType.Guid).Value = _AccountOut;

                        if (_AccountIn == Guid.Empty)
                            command.Parameters.Add("@AccountIn", OleDbType.Guid).Value = DBNull.Value;
                        else
                            command.Parameters.Add("@AccountIn", OleDbType.Guid).Value = _AccountIn;

                        command.Parameters.Add("@Id", OleDbType.Guid).Value = _Id;
                    }
                    // This one call runs the INSERT or the UPDATE built above; the DELETE was
                    // executed separately in its own branch.
                    command.ExecuteNonQuery();

                    // the object now exists in the database
                    MarkOld();
                }
            }
        }

        [Serializable()]
        private class Criteria
        {
            public Criteria()
            {
            }
        }

        #endregion
    }

    [Serializable()]
    public class ScheduleExceptionList : BusinessCollectionBase
    {
        #region Business Methods

        /// <summary>
        /// The Schedule that owns this list, set once in the constructor.
        /// </summary>
        private Schedule _Parent;

        public ScheduleException this[int index]
        {
            get { return (ScheduleException)List[index]; }
        }

        /// <summary>
        /// Internal, so outside code adds entries only through NewScheduleException.
        /// </summary>
        internal void Add(ScheduleException item)
        {
            List.Add(item);
        }

        /// <summary>
        /// Creates a new unsaved entry, adds it to the live list and returns it, so the caller can
        /// fill it in and have it saved with the list.
        /// </summary>
        public ScheduleException NewScheduleException()
        {
            ScheduleException scheduleException = ScheduleException.NewScheduleException();
            Add(scheduleException);
            return scheduleException;
        }

        public void Remove(ScheduleException item)
        {
            // Removed entries go into deletedList, which ContainsDeleted searches and Update turns
            // into DELETE statements.
            List.Remove(item);
        }

        /// <summary>
        /// Matches by Id through ScheduleException.Equals, so a different instance with the same Id
        /// counts as contained.
        /// </summary>
        public Boolean Contains(ScheduleException item)
        {
            foreach (ScheduleException i in List)
                if (i.Equals(item))
                    return true;
            return false;
        }

        public Boolean ContainsDeleted(ScheduleException item)
        {
            foreach (ScheduleException i in deletedList)
                if (i.Equals(item))
                    return true;
            return false;
        }

        /// <summary>
        /// Returns -1 when no live entry has the same Id.
        /// </summary>
        public int IndexOf(ScheduleException schedule)
        {
            for (int i = 0; i < Count; i++)
                if (this[i].Equals(schedule))
                    return i;
            return -1;
        }


        #endregion

        #region Factory Methods

        private ScheduleExceptionList(Schedule parent)
        {
            _Parent = parent;
            // The list is itself a child, so it is saved only as part of its owner's Update.
            MarkAsChild();
        }


        internal static ScheduleExceptionList NewScheduleExceptionList(Schedule parent)
        {
            return new ScheduleExceptionList(parent);
        }

        /// <summary>
        /// Deletions run before the live entries are saved, all in the one transaction; clearing
        /// deletedList afterwards keeps a later Update from deleting those rows again.
        /// </summary>
        internal void Update(OleDbTransaction transaction)
        {
            // update (thus deleting) any deleted child objects
            foreach (ScheduleException schedule in deletedList)
                schedule.Update(transaction);

            // now that they are deleted, remove them from memory too
            deletedList.Clear();

            // update any existing child objects
            foreach (ScheduleException schedule in List)
                schedule.Update(transaction);
        }

        #endregion
    }
}
