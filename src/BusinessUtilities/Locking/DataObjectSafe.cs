/*
 * Keeps an in-process table of record locks. Every DataObjectSafe instance shares it through one
 * static sorted list, keyed by type name, a dash and the key's string form. Each public method
 * holds the list's monitor for its whole body and releases it in a finally block, so calls from
 * different threads run one at a time. Every type name containing "Financial.BankRecAccountLock"
 * maps to one account-level entry, and the rest of the name is a sub-lock recorded in that entry.
 * Other types get one entry per record, owned by the user who took it.
 */
using Infusion.CommonUtilities;
using Infusion.CommonUtilities.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Infusion.BusinessUtilities.Locking
{
	public class DataObjectSafe
	{
		#region Private Static Fields

		/// <summary>
		/// Static, so locks last for the whole process and are seen by every instance. It is also
		/// the object each method locks on.
		/// </summary>
		private static SortedList<string, SafeEntry> _safe = new SortedList<string, SafeEntry>();

		#endregion

		#region Public Fields

		private static SortedList<string, SafeEntry> Safe
		{
			get
			{
				return _safe;
			}
		}

		#endregion

		#region Nested Classes

		/// <summary>
		/// One held lock. Only bank-rec account entries use TypeNames, where it lists their
		/// sub-locks.
		/// </summary>
		private class SafeEntry
		{
			#region Private Fields

			private List<string> _typeNames;

			#endregion

			#region Constructors

			public SafeEntry(string typeName, object key, int userID)
			{
				this.TypeName = typeName;
				this.Key = key;
				this.UserID = userID;
				this.CreatedDate = DateTime.Now;
				_typeNames = new List<string>();

			}	

			#endregion

			#region Public Fields

			public string TypeName
			{
				get;
				set;
			}

			public object Key
			{
				get;
				set;
			}

			public int UserID
			{
				get;
				set;
			}

			public DateTime CreatedDate
			{
				get;
				set;
			}

			public List<string> TypeNames
			{
				get
				{
					return _typeNames;
				}
			}

			public string SafeKey
			{
				get
				{
					// The entry is stored under this key: type "Customer" with key 42 gives
					// "Customer-42". Key must not be null, because ToString is called on it.
					return this.TypeName + "-" + this.Key.ToString();
				}
			}

			#endregion


		}	

		#endregion

		#region Public Methods

		/// <summary>
		/// Returns true when the caller now holds the lock, or already did. If another user holds
		/// it, or if any lock exists and currentUserSafe is false, the method either throws
		/// RecordLockException with the owner and the time the lock was taken, or returns false
		/// when supressExceptions is set.
		/// </summary>
		public bool AcquireLock(string typeName, object key, int userID, bool supressExceptions, bool currentUserSafe)
		{
			bool success = true;

			SafeEntry checkEntry = null;

			SafeEntry entry = null;

			Monitor.Enter(Safe);
			try
			{
				if (typeName.Contains("Financial.BankRecAccountLock"))
				{
					int strCount;
					string strItem;

					// For "Financial.BankRecAccountLockA" the suffix is "A". For the bare prefix
					// it is empty, and no sub-lock is recorded.
					strCount = typeName.Length - "Financial.BankRecAccountLock".Length;
					strItem = typeName.Substring("Financial.BankRecAccountLock".Length, strCount);

					// The entry is always built from the bare prefix, so every suffix for one
					// account key shares the same entry and owner.
					checkEntry = new SafeEntry("Financial.BankRecAccountLock", key, userID);
					entry = Safe.ContainsKey(checkEntry.SafeKey) ? Safe[checkEntry.SafeKey] : null;

					if (entry == null)
					{
						if (!string.IsNullOrEmpty(strItem))
						{
							checkEntry.TypeNames.Add(strItem);
						}

						Safe.Add(checkEntry.SafeKey, checkEntry);
					}
					else
					{
						if (entry.UserID != userID || !currentUserSafe)
						{
							if (!supressExceptions)
							{
								RecordLockException ex = new RecordLockException("This record is currently locked.");
								ex.TypeName = "Financial.BankRecAccountLock";
								ex.Key = key;
								ex.UserID = userID;
								ex.OwnerUserID = entry.UserID;
								ex.OwnerSince = entry.CreatedDate;

								throw ex;
							}
							else
							{
								success = false;
							}
						}
						else if (!string.IsNullOrEmpty(strItem) && entry != null && entry.UserID == userID && !entry.TypeNames.Contains(strItem))
						{
							// When the owner takes another sub-lock on an account it already
							// holds, the suffix is added; a suffix already listed is not added
							// twice.
							entry.TypeNames.Add(strItem);
						}
					}
				}
				else
				{
					checkEntry = new SafeEntry(typeName, key, userID);
					entry = Safe.ContainsKey(checkEntry.SafeKey) ? Safe[checkEntry.SafeKey] : null;

					if (entry != null)
					{
						if (entry.UserID != userID || !currentUserSafe)
						{
							if (!supressExceptions)
							{
								RecordLockException ex = new RecordLockException("This record is currently locked.");
								ex.TypeName = typeName;
								ex.Key = key;
								ex.UserID = userID;
								ex.OwnerUserID = entry.UserID;
								ex.OwnerSince = entry.CreatedDate;

								throw ex;
							}
							else
							{
								success = false;
							}
						}
					}
					else
					{
						Safe.Add(checkEntry.SafeKey, checkEntry);
					}
				}
				return success;
            }
            finally
            {
                Monitor.Exit(Safe);
            }

		}

		/// <summary>
		/// Only the owning user can release a lock. A call for a lock held by someone else, or not
		/// held at all, does nothing.
		/// </summary>
		public void ReleaseLock(string typeName, object key, int userID)
		{
			SafeEntry checkEntry = null;

			SafeEntry entry = null;

			Monitor.Enter(Safe);
			try
			{
				if (typeName.Contains("Financial.BankRecAccountLock"))
				{
					checkEntry = new SafeEntry("Financial.BankRecAccountLock", key, userID);
					entry = Safe.ContainsKey(checkEntry.SafeKey) ? Safe[checkEntry.SafeKey] : null;

					int strCount = typeName.Length - "Financial.BankRecAccountLock".Length;
					string strItem = typeName.Substring("Financial.BankRecAccountLock".Length, strCount);

					// With the plain prefix the suffix is empty, so no sub-lock is removed, and the
					// entry is released only if it holds none.
					if (entry != null && entry.UserID == userID)
					{
						if (entry.TypeNames.Contains(strItem))
						{
							entry.TypeNames.Remove(strItem);
						}

						// An account holding sub-locks "A" and "B" keeps its entry after "A" is
						// released, and loses it once "B" goes too.
						if (entry != null && entry.UserID == userID && entry.TypeNames.Count == 0)
							Safe.Remove(entry.SafeKey);
					}
				}
				else
				{
					checkEntry = new SafeEntry(typeName, key, userID);
					entry = Safe.ContainsKey(checkEntry.SafeKey) ? Safe[checkEntry.SafeKey] : null;

					if ((entry != null) && (entry.UserID == userID))
					{
						Safe.Remove(entry.SafeKey);
					}
				}
            }
            finally 
            {
                Monitor.Exit(Safe);
            }
			
		}

		/// <summary>
		/// Removes the lock whatever user holds it. The user id 0 serves only to build the key. A
		/// bank-rec name with a suffix removes the shared account lock, with all its sub-locks.
		/// </summary>
		public void ReleaseDataObject(string typeName, object key)
		{
			Monitor.Enter(Safe);
			try
			{
				if (typeName.Contains("Financial.BankRecAccountLock"))
				{
					typeName = "Financial.BankRecAccountLock";
				}

				SafeEntry checkEntry = new SafeEntry(typeName, key, 0);
				SafeEntry entry = Safe.ContainsKey(checkEntry.SafeKey) ? Safe[checkEntry.SafeKey] : null;

				if ((entry != null))
				{
					Safe.Remove(entry.SafeKey);
				}
            }
            finally
            {
                Monitor.Exit(Safe);
            }

		}

		/// <summary>
		/// Drops every lock, of any type, that the given user holds.
		/// </summary>
		public void ReleaseUser(int userID)
		{
			Monitor.Enter(Safe);
			try
			{
				// Walks backwards so that RemoveAt does not shift the indexes still to be visited.
				for (int counter = Safe.Count - 1; counter >= 0; counter--)
				{
					if (Safe.Values[counter].UserID == userID)
					{
						Safe.RemoveAt(counter);
					}
				}

			}
			finally
			{
				Monitor.Exit(Safe);
			}
		}

		#endregion
	}
}
