/*
 * Implements a Condition over a reentrant ILockOwner lock by waiting on this object's monitor.
 * Each wait method checks that the caller holds the lock, enters the monitor, and releases the
 * lock once per hold. It then waits, and in a finally block reacquires the lock the same number of
 * times. signal and signalAll pulse the monitor, but only while the caller holds the lock. The
 * queries about waiting threads are not supported and throw.
 */
using System;
using System.Threading;
using System.Runtime.CompilerServices;
using com.amazon.foundation.util.Internal;
using com.amazon.foundation.util;
using edu.emory.mathcs.backport.java.util.concurrent;
using edu.emory.mathcs.backport.java.util.concurrent.helpers;
using edu.emory.mathcs.backport.java.util.concurrent.locks;

namespace App.Threading.Conditions
{
	internal class ConditionObject : Condition
	{
		/// <summary>
		/// The hold count lets a waiter fully release a lock that it entered several times and
		/// later restore it exactly.
		/// </summary>
		public interface ILockOwner : Lock
		{
			int getHoldCount();
			bool isHeldByCurrentThread();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ConditionObject(ILockOwner owner)
		{
			holder = owner;
		}

		internal readonly ILockOwner holder = default(ILockOwner);
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Await()
		{
			// A hold count of zero means the caller does not own the lock, so it cannot wait.
			int holdCount = holder.getHoldCount();
			if (holdCount == 0)
			{
				throw new mH54fUmapYOXlEXaKj.NotLockHeldException();
			}
			try
			{
				lock (this)
				{
					// The lock is released only after the monitor is entered. A signaller needs
					// both, so its pulse cannot arrive between the release and Wait and be lost.
					for (int i = holdCount; i > 0; i--)
					{
						holder.unlock();
					}
					try
					{
						Monitor.Wait(this);
					}
					catch (TFokrHQbQ0RywFmHcZ.ThreadInterruptSignal interrupt)
					{
						// Pulsing before rethrowing passes any signal this thread may have taken
						// on to another waiter.
						Monitor.Pulse(this);
						throw interrupt;
					}
				}
			}
			finally
			{
				// The lock is reacquired after the monitor has been left, so this thread never
				// holds the monitor while blocking on a lock that a signaller may hold. This runs
				// on every exit, including exceptions.
				for (int i = holdCount; i > 0; i--)
				{
					holder.Lock();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool Await(long timeout, TimeUnit unit)
		{
			int holdCount = holder.getHoldCount();
			if (holdCount == 0)
			{
				throw new mH54fUmapYOXlEXaKj.NotLockHeldException();
			}
			long nanos = unit.toNanos(timeout);
			bool signalled = false;
			try
			{
				lock (this)
				{
					for (int i = holdCount; i > 0; i--)
					{
						holder.unlock();
					}
					try
					{
						// A zero or negative timeout returns false at once, without waiting.
						if (nanos > 0L)
						{
							long start = Utils.nanoTime();
							TimeUnit.JLvFcUQGNt.timedWait(this, nanos);
							// The result is true if the thread woke before the full time passed.
							// For example, 400000 ns elapsed of 1000000 gives true; waking exactly
							// at the limit counts as a timeout.
							signalled = Utils.nanoTime() - start < nanos;
						}
					}
					catch (TFokrHQbQ0RywFmHcZ.ThreadInterruptSignal interrupt)
					{
						Monitor.Pulse(this);
						throw interrupt;
					}
					return signalled;
				}
			}
			finally
			{
				for (int i = holdCount; i > 0; i--)
				{
					holder.Lock();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void awaitUninterruptibly()
		{
			int holdCount = holder.getHoldCount();
			if (holdCount == 0)
			{
				throw new mH54fUmapYOXlEXaKj.NotLockHeldException();
			}
			try
			{
				lock (this)
				{
					for (int i = holdCount; i > 0; i--)
					{
						holder.unlock();
					}
					try
					{
						// An interrupt here is swallowed, and the method returns as if it had been
						// signalled.
						Monitor.Wait(this);
					}
					catch (TFokrHQbQ0RywFmHcZ.ThreadInterruptSignal)
					{
					}
				}
			}
			finally
			{
				for (int i = holdCount; i > 0; i--)
				{
					holder.Lock();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool awaitUntil(System.DateTime deadline)
		{
			int holdCount = holder.getHoldCount();
			if (holdCount == 0)
			{
				throw new mH54fUmapYOXlEXaKj.NotLockHeldException();
			}
			// The deadline is compared against milliseconds since the epoch, so it is put on the
			// same scale.
			long deadlineMillis = new System.DateTimeOffset(deadline).ToUnixTimeMilliseconds();
			bool signalled = false;
			try
			{
				lock (this)
				{
					for (int i = holdCount; i > 0; i--)
					{
						holder.unlock();
					}
					try
					{
						long start = com.amazon.winphone.util.DateTimeUtilities.millisecondsSinceEpoch();
						long remaining = deadlineMillis - start;
						if (remaining > 0L)
						{
							// The remaining milliseconds are cast to int for Monitor.Wait; for
							// example, a deadline 500 ms away waits at most 500 ms.
							Monitor.Wait(this, (int)remaining);
							signalled = com.amazon.winphone.util.DateTimeUtilities.millisecondsSinceEpoch() - start < remaining;
						}
					}
					catch (TFokrHQbQ0RywFmHcZ.ThreadInterruptSignal interrupt)
					{
						Monitor.Pulse(this);
						throw interrupt;
					}
					return signalled;
				}
			}
			finally
			{
				for (int i = holdCount; i > 0; i--)
				{
					holder.Lock();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal ILockOwner GetOwner()
		{
			return holder;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual Collection getWaitingThreads()
		{
			// These waiter queries all throw, because the monitor exposes no wait queue to
			// inspect.
			throw new UnsupportedOperationException("getWaitingvar");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual int GetWaitQueueLength()
		{
			throw new UnsupportedOperationException("getWaitingvar");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual bool HasWaiters()
		{
			throw new UnsupportedOperationException("getWaitingvar");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void signal()
		{
			lock (this)
			{
				// Ownership is checked inside the monitor, so a caller without the lock throws
				// before any pulse.
				if (!holder.isHeldByCurrentThread())
				{
					throw new mH54fUmapYOXlEXaKj.NotLockHeldException();
				}
				Monitor.Pulse(this);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void signalAll()
		{
			lock (this)
			{
				if (!holder.isHeldByCurrentThread())
				{
					throw new mH54fUmapYOXlEXaKj.NotLockHeldException();
				}
				Monitor.PulseAll(this);
			}
		}
	}
}
