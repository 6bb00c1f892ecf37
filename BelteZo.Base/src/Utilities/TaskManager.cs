/*
 * Runs asynchronous work under a cancellation source that it creates and tracks, so callers can
 * cancel one run or all of them, and so failures and cancellations are sorted the same way
 * everywhere. Every Execute overload ends in the private factory method. That method makes a
 * source, stores it in _cts under a fresh Guid, invokes the delegate with the source or its token,
 * and in its finally removes both records. ManuallyCancelTask moves a source from _cts into
 * _pendingManualCancellation before cancelling it, and the catch blocks read that record to tell a
 * user cancellation apart from any other cancellation, which is reported as a timeout. Safe
 * variants hand errors to ErrorHandler and return default instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Runtime;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.ErrorManagement.Exceptions;
using BelteZo.Base.Services.ErrorManagement.Exceptions;
using BelteZo.Base.Services.Monitoring;

namespace BelteZo.Base.Utilities
{
    public class TaskManager
    {
        public IErrorHandler ErrorHandler { get; }
        public IEventTrackingManager EventTracker { get; }

        private readonly object _locker = new object();
        /// <summary>
        /// Sources of runs still in progress, each keyed by the Guid made for its run; an entry
        /// leaves on completion, on failure or on manual cancellation.
        /// </summary>
        private readonly Dictionary<Guid, CancellationTokenSource> _cts = new Dictionary<Guid, CancellationTokenSource>();
        /// <summary>
        /// Runs cancelled through ManuallyCancelTask whose catch or finally has not yet run, each
        /// with the token it was given; an entry here is what turns a cancellation into
        /// TaskCanceledByUserException.
        /// </summary>
        private readonly Dictionary<Guid, CancellationToken> _pendingManualCancellation = new Dictionary<Guid, CancellationToken>();

        public TaskManager(IErrorHandler errorHandler)
        {
            ErrorHandler = errorHandler;
            // The error handler must not be null, because its EventTracker is read here.
            EventTracker = ErrorHandler.EventTracker;
        }

        private bool IsAManuallyCanceledTask(Guid guid)
        {
            lock (_locker)
            {
                return _pendingManualCancellation.ContainsKey(guid);
            }
        }

        /// <summary>
        /// Lets running work ask, by its own token, whether it was cancelled by hand. This scans
        /// the values, so the cost grows with the number of pending cancellations. Two tokens
        /// compare equal only when they come from the same source.
        /// </summary>
        public bool IsAManuallyCanceledTask(CancellationToken cancellationToken)
        {
            lock (_locker)
            {
                return _pendingManualCancellation.ContainsValue(cancellationToken);
            }
        }

        public void ManuallyCancelTask(Guid guid)
        {
            lock (_locker)
            {
                if (_cts.TryGetValue(guid, out var cancellationTokenSource))
                {
                    // The record is added before Cancel, because the cancelled task may reach its
                    // catch block at once and look up this entry. The source leaves _cts here, so a
                    // second cancel of the same Guid finds nothing to do.
                    _pendingManualCancellation.Add(guid, cancellationTokenSource?.Token ?? CancellationToken.None);
                    _cts.Remove(guid);
                    cancellationTokenSource?.Cancel();
                    cancellationTokenSource?.Dispose();
                }
            }   
        }

        /// <summary>
        /// Called from both catch and finally, so the second call for a Guid finds nothing to
        /// remove.
        /// </summary>
        private void RemoveFromPendingManualCancellation(Guid guid)
        {
            lock (_locker)
            {
                if (_pendingManualCancellation.ContainsKey(guid))
                {
                    _pendingManualCancellation.Remove(guid);
                }
            }
        }

        /// <summary>
        /// Execute the action with a new cancellation token
        /// </summary>
        /// <param name="func"></param>
        /// <returns></returns>
        public Task ExecuteWithCancellationToken(Func<CancellationToken, Task> func)
        {
            // Wraps the non-generic delegate with WrapIntoGenericTask so it runs through the same
            // generic pipeline; the object result is always default and is dropped.
            return ExecuteWithCancellationToken<object>(ct => WrapIntoGenericTask<object, CancellationToken>(func, ct));
        }

        /// <summary>
        /// Execute the action with a new cancellation token but exceptions won't propagate
        /// </summary>
        /// <param name="func"></param>
        /// <returns></returns>
        public Task ExecuteWithCancellationTokenSafeAsync(Func<CancellationToken, Task> func)
        {
            return ExecuteWithCancellationTokenSafeAsync<object>(ct => WrapIntoGenericTask<object, CancellationToken>(func, ct));
        }

        /// <summary>
        /// Encapsulates the CancellationTokenSource into a new Task.
        /// The CancellationTokenSource gets created for the action
        /// </summary>
        /// <returns>The with cancellation token source.</returns>
        /// <param name="func">Func.</param>
        public Task<T> ExecuteWithCancellationTokenSource<T>(Func<CancellationTokenSource, Task<T>> func)
        {
            // The delegate receives the whole source, so it can cancel through it as well as
            // through ManuallyCancelTask.
            return ExecuteWithCancellationTokenSourceFactory(func,
                () => new CancellationTokenSource(),
                cts => cts);
        }

        /// <summary>
        /// Encapsulates the CancellationToken into a new Task.
        /// The CancellationTokenSource gets created for the action
        /// </summary>
        /// <returns>The with cancellation token source.</returns>
        /// <param name="func">Func.</param>
        public Task<T> ExecuteWithCancellationToken<T>(Func<CancellationToken, Task<T>> func)
        {
            return ExecuteWithCancellationTokenSourceFactory(func,
                () => new CancellationTokenSource(),
                cts => cts.Token);
        }

        /// <summary>
        /// Same as the token overload, except errors do not propagate: a manual cancellation
        /// completes with default, and other failures go to ErrorHandler.
        /// </summary>
        public Task<T> ExecuteWithCancellationTokenSafeAsync<T>(Func<CancellationToken, Task<T>> func)
        {
            return ExecuteWithCancellationTokenSourceFactory(func,
                () => new CancellationTokenSource(),
                cts => cts.Token,
                isSafe: true);
        }

        public Task<T> ExecuteWithCancellationTokenSourceSafe<T>(Func<CancellationTokenSource, Task<T>> func)
        {
            return ExecuteWithCancellationTokenSourceFactory(func,
                () => new CancellationTokenSource(),
                cts => cts,
                isSafe: true);
        }

        /// <summary>
        /// Encapsulates the CancellationToken into a new Task.
        /// The CancellationToken gets extracted via the overriden method
        /// ExecuteWithCancellationToken, only implemented as member for
        /// type safety reasons.
        /// </summary>
        /// <returns>The with cancellation token.</returns>
        /// <param name="func">Func.</param>
        /// <param name="ct">Ct.</param>
        private async Task<T> ExecuteWithCancellationToken<T, TToken>(Func<TToken, Task<T>> func, TToken ct)
        {
            T result = default;
            var task = func?.Invoke(ct);
            if (task != null)
            {
                result = await task.ConfigureAwait(true);
            }
            return result;
        }

        /// <summary>
        /// The lock is taken again inside ManuallyCancelTask, which is allowed because Monitor
        /// locks are re-entrant. Each source is cancelled and moved to _pendingManualCancellation,
        /// so a run that then fails with a cancellation is treated as cancelled by the user.
        /// </summary>
        public void CancelAllTasks()
        {
            lock (_locker)
            {
                var guids = new List<Guid>(_cts.Keys);
                if (guids.Count > 0)
                { 
                    for (int i = guids.Count - 1; i >= 0; i--)
                    {
                        var current = guids[i];
                        ManuallyCancelTask(current);
                        guids.Remove(current);
                    }
                }
                _cts.Clear();
            }
        }

        /// <summary>
        /// Cancels every registered run whose token differs from the one given, so a run can pass
        /// its own token to stop the others and keep going. Sources are matched by their Token, so
        /// a run that was handed the source itself must pass source.Token.
        /// </summary>
        public void CancelOtherTasks(CancellationToken cancellationToken)
        {
            var guids = new List<Guid>(_cts.Keys);
            if (guids.Count > 0)
            {
                for (int i = guids.Count - 1; i >= 0; i--)
                {
                    var current = guids[i];
                    if (_cts.TryGetValue(current, out var cancellationTokenSource) 
                    && cancellationToken != cancellationTokenSource.Token)
                    {
                        ManuallyCancelTask(current);
                        guids.Remove(current);
                    }
                }
            }
        }

        /// <summary>
        /// Turns a non-generic Task into a Task&lt;T&gt; that completes with default, so the
        /// non-generic overloads can reuse the generic path; a null delegate or a null task
        /// completes at once.
        /// </summary>
        private static async Task<T> WrapIntoGenericTask<T, TToken>(Func<TToken, Task> func, TToken ct)
        {
            var task = func?.Invoke(ct);
            if (task != null)
            { 
                await task.ConfigureAwait(true);
            }
            return default;
        }

        /// <summary>
        /// Encapsulates the TCancellationTokne into a new task
        /// The TCancellationToken gets extracted via the Tokenxtractor
        /// </summary>
        /// <returns>The with cancellation token source.</returns>
        /// <param name="func">Func.</param>
        /// <param name="tokenExtractor">Token extractor.</param>
        public Task<T> ExecuteWithCancellationTokenSourceFactory<T, TToken>(Func<TToken, Task<T>> func,
                                                                            Func<CancellationTokenSource> cancellationTokenSourceBuilder,
                                                                            Func<CancellationTokenSource, TToken> tokenExtractor,
                                                                            bool isSafe = false)
        {
            // A fresh Guid per call keeps concurrent runs of the same delegate apart in both
            // dictionaries.
            var guid = Guid.NewGuid();
            return ExecuteWithCancellationTokenSourceFactory(func, cancellationTokenSourceBuilder, tokenExtractor, guid, isSafe);
        }

        private async Task<T> ExecuteWithCancellationTokenSourceFactory<T, TToken>(Func<TToken, Task<T>> func,
                                                                            Func<CancellationTokenSource> cancellationTokenSourceBuilder,
                                                                            Func<CancellationTokenSource, TToken> tokenExtractor, 
                                                                            Guid guid,
                                                                            bool isSafe = false)
        {
            // The source is registered before the delegate starts, so ManuallyCancelTask and
            // CancelAllTasks can reach it for the whole run.
            var cancellationTokenSource = cancellationTokenSourceBuilder();
            AddCancellationTokenSource(guid, cancellationTokenSource);

            T result = default;
            try
            {
                result = await ExecuteWithCancellationToken(func, tokenExtractor(cancellationTokenSource)).ConfigureAwait(true);
                // On normal completion the source is removed and cancelled here, and the later
                // call in finally finds nothing left to do.
                RemoveCancellationTokenSource(guid);
            }
            catch (ApiException ex)
            {
                // An ApiException raised during a manual cancellation becomes
                // TaskCanceledByUserException unless isSafe is set. In every other case, including
                // a safe manual cancellation, it goes to ErrorHandler and is not rethrown, so the
                // caller gets default.
                if (IsAManuallyCanceledTask(guid))
                {
                    RemoveFromPendingManualCancellation(guid);
                    if (!isSafe)
                    {
                        throw new TaskCanceledByUserException(ex.Message, ex);
                    }
                }
                await ErrorHandler.HandleErrorAsync(ex, CancellationToken.None).ConfigureAwait(true);
            }
            catch (TaskCanceledByUserException)
            {
                // do not remove from _pendingManualCancellation because this exception will bubble up 
                // only if an interceptor has been defined. In other cases the exception won't exist because it won't have been thrown
                throw;
            }
            catch (OperationCanceledException ex)
            {
                // A manual cancellation becomes TaskCanceledByUserException, or, with isSafe, ends
                // quietly with default.
                if (IsAManuallyCanceledTask(guid))
                {
                    RemoveFromPendingManualCancellation(guid);
                    if (!isSafe)
                    {
                        throw new TaskCanceledByUserException(ex.Message, ex);
                    }
                }
                else
                {
                    // Any cancellation not made through ManuallyCancelTask is reported as a
                    // TimeoutException and is not rethrown, even when isSafe is false.
                    await ErrorHandler.HandleErrorAsync(new TimeoutException("Timeout", ex), CancellationToken.None).ConfigureAwait(true);
                }
            }
            catch (Exception ex)
            {
                // Unsafe runs rethrow with the original stack; safe runs give the error to
                // ErrorHandler and return default.
                if (!isSafe)
                {
                    throw;
                }
                await ErrorHandler.HandleErrorAsync(ex, cancellationTokenSource.Token).ConfigureAwait(true);
            }
            finally
            {
                // Runs on every path, rethrows included, so neither dictionary keeps an entry for
                // a finished run.
                RemoveCancellationTokenSource(guid);
                RemoveFromPendingManualCancellation(guid);
            }

            return result;
        }

        private void AddCancellationTokenSource(Guid guid, CancellationTokenSource cancellationTokenSource)
        {
            lock (_locker)
            {
                _cts.Add(guid, cancellationTokenSource);
            }
        }

        private void RemoveCancellationTokenSource(Guid guid)
        {
            lock (_locker)
            {
                try
                {
                    if (!_cts.TryGetValue(guid, out var cancellationTokenSource))
                    {
                        return;
                    }
                    _cts.Remove(guid);

                    // A manually cancelled run is skipped here, because ManuallyCancelTask has
                    // already cancelled and disposed its source.
                    if (!IsAManuallyCanceledTask(guid))
                    {
                        // Cancelling after completion tells anything still holding the token to
                        // stop.
                        cancellationTokenSource?.Cancel();
                        cancellationTokenSource?.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    // Cancel can throw when a registered callback fails. The error is reported
                    // through a safe run that is not awaited, so removal does not throw to its
                    // caller.
                    ExecuteWithCancellationTokenSafeAsync(ct => ErrorHandler.HandleErrorAsync(ex, ct))
                        .FireAndForgetSafeAsync();
                }
            }
        }
    }
}
