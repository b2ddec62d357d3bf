using System;
using System.Threading;

namespace SelneTro.ExtendedFramework.Extensions
{
  /// <summary>
  /// Synchronization extension methods.
  /// </summary>
  public static class ReaderWriterLockSlimExtensions
  {
    /// <summary>
    /// Read function lock.
    /// </summary>
    /// <param name="rwLock">Lock.</param>
    /// <param name="readFunc">Function to execute with lock.</param>
    /// <returns>Function result.</returns>
    public static T Read<T>(this ReaderWriterLockSlim rwLock, Func<T> readFunc)
    {
      // The lock is entered outside the try so that a failed Enter never reaches ExitReadLock,
      // which would throw because no read lock is held.
      rwLock.EnterReadLock();
      try
      {
        return readFunc();
      }
      finally
      {
        rwLock.ExitReadLock();
      }
    }

    /// <summary>
    /// Read action lock.
    /// </summary>
    /// <param name="rwLock">Lock.</param>
    /// <param name="readAction">Action to execute with lock.</param>
    public static void Read(this ReaderWriterLockSlim rwLock, Action readAction)
    {
      Read(rwLock, () =>
      {
        readAction();
        return true;
      });
    }

    /// <summary>
    /// Write function lock.
    /// </summary>
    /// <param name="rwLock">Lock.</param>
    /// <param name="writeFunc">Function to execute with lock.</param>
    /// <returns>Function result.</returns>
    public static T Write<T>(this ReaderWriterLockSlim rwLock, Func<T> writeFunc)
    {
      rwLock.EnterWriteLock();
      try
      {
        return writeFunc();
      }
      finally
      {
        rwLock.ExitWriteLock();
      }
    }

    /// <summary>
    /// Write action lock.
    /// </summary>
    /// <param name="rwLock">Lock.</param>
    /// <param name="writeAction">Action to execute with lock.</param>
    public static void Write(this ReaderWriterLockSlim rwLock, Action writeAction)
    {
      Write(rwLock, () =>
      {
        writeAction();
        return true;
      });
    }

    /// <summary>
    /// Extension method for ReaderWriterLockSlim that tries to enter an
    /// upgradeable read, executes an action, and then exits.
    /// </summary>
    /// <param name="readerWriterLock">The reader writer lock.</param>
    /// <param name="action">Action to execute.</param>
    public static void UpgradeableRead(this ReaderWriterLockSlim readerWriterLock, Action action)
    {
      // A timeout of -1 waits indefinitely, so this only returns false through an exception; in
      // that case the action is skipped without a signal.
      if (readerWriterLock.TryEnterUpgradeableReadLock(-1))
      {
        try
        {
          action();
        }
        finally
        {
          // The action may upgrade to a write lock inside, but it must release that lock before
          // returning, or this exit throws.
          readerWriterLock.ExitUpgradeableReadLock();
        }
      }
    }
  }
}
