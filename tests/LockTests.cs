/*
 * Checks the record locks of DataObjectSafe: refusal of a second user and who the refusal names,
 * release by owner and by user, and locks whose type names start with the bank reconciliation
 * prefix. Each test uses its own keys and user IDs, so one test's locks cannot block another's.
 */
using System;
using Infusion.BusinessUtilities.Locking;
using Infusion.CommonUtilities.Exceptions;
using Xunit;

namespace Infusion.Tests
{
	/// <summary>
	/// The lock table is static, so each test uses keys of its own.
	/// </summary>
	public class LockTests
	{
		private const string BankRecLock = "Financial.BankRecAccountLock";

		private readonly DataObjectSafe safe = new DataObjectSafe();

		[Fact]
		public void SecondUserIsRefusedUntilTheOwnerReleases()
		{
			DateTime before = DateTime.Now;
			Assert.True(this.safe.AcquireLock("Customer", 101, 1, false, false));

			RecordLockException ex = Assert.Throws<RecordLockException>(() => this.safe.AcquireLock("Customer", 101, 2, false, false));
			Assert.Equal("Customer", ex.TypeName);
			Assert.Equal(101, ex.Key);
			Assert.Equal(1, ex.OwnerUserID);
			Assert.InRange(ex.OwnerSince, before, DateTime.Now);
			// With the fourth argument true, a refused attempt returns false instead of throwing.
			Assert.False(this.safe.AcquireLock("Customer", 101, 2, true, false));

			// User 2 does not own the lock, so this release leaves user 1 holding it and the next
			// attempt is still refused.
			this.safe.ReleaseLock("Customer", 101, 2);
			Assert.False(this.safe.AcquireLock("Customer", 101, 2, true, false));
			this.safe.ReleaseLock("Customer", 101, 1);
			Assert.True(this.safe.AcquireLock("Customer", 101, 2, false, false));
		}

		[Fact]
		public void ReleaseUserFreesAllOfThatUsersLocks()
		{
			this.safe.AcquireLock("Customer", 201, 3, false, false);
			this.safe.AcquireLock("Supplier", 202, 3, false, false);

			this.safe.ReleaseUser(3);

			Assert.True(this.safe.AcquireLock("Customer", 201, 4, false, false));
			Assert.True(this.safe.AcquireLock("Supplier", 202, 4, false, false));
		}

		[Fact]
		public void BankRecAccountLockIsHeldUntilTheLastSubLockIsReleased()
		{
			this.safe.AcquireLock(BankRecLock + "Statement", 301, 5, false, false);
			// The sub-lock is taken with the fifth argument true, on the same key and user as the
			// Statement sub-lock.
			this.safe.AcquireLock(BankRecLock + "Matching", 301, 5, false, true);

			this.safe.ReleaseLock(BankRecLock + "Statement", 301, 5);
			// Releasing the Statement sub-lock is not enough: user 5 still holds the Matching
			// sub-lock on key 301, so user 6 is refused.
			Assert.False(this.safe.AcquireLock(BankRecLock + "Statement", 301, 6, true, false));

			this.safe.ReleaseLock(BankRecLock + "Matching", 301, 5);
			// Once the last sub-lock on key 301 is released, another user can take the lock.
			Assert.True(this.safe.AcquireLock(BankRecLock + "Statement", 301, 6, false, false));
		}

		[Fact]
		public void PlainBankRecAccountLockIsFreedByItsOwnersRelease()
		{
			// The prefix with no suffix is a plain lock, and the owner's single release frees it.
			this.safe.AcquireLock(BankRecLock, 401, 7, false, false);

			this.safe.ReleaseLock(BankRecLock, 401, 7);

			Assert.True(this.safe.AcquireLock(BankRecLock, 401, 8, false, false));
		}
	}
}
