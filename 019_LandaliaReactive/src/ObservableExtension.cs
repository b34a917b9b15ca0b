using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using JetBrains.Annotations;
using TorteRen.Core;
using Landalia.Reactive.Logger;

namespace Landalia.Reactive
{
	public static class ObservableExtension
	{
		public static IObservable<TSource> ThrottleBursts<TSource>(
			this IObservable<TSource> source,
			TimeSpan dueTime,
			TimeSpan maximalBurstDuration,
			IScheduler scheduler,
			IRxLogger rxLogger = null) =>
				source
					.Log(rxLogger, "src", logLevel: LogLevel.Trace, scheduler: scheduler)
					.Publish(
						xs =>
						{
							// A burst is cut off at most maximalBurstDuration after its start: the
							// delay takes only the first value, so this boundary fires once per
							// subscription.
							var maxDuration = xs.Delay(maximalBurstDuration, scheduler).Take(1)
								.Log(rxLogger, "maxDuration", logLevel: LogLevel.Trace, scheduler: scheduler);
							// A window closes either after dueTime of quiet or when the maximum
							// duration elapses, whichever comes first.
							var windowBoundary = xs.Throttle(dueTime, scheduler).Merge(maxDuration)
								.Log(rxLogger, "winBoundary", logLevel: LogLevel.Trace, scheduler: scheduler);

							// Only the first value of each window passes, so a burst yields its
							// leading value and later values in the same window are dropped.
							return xs
								.Window(() => windowBoundary)
								.SelectMany(window => window.Take(1))
								.Log(rxLogger, "innerWindow", logLevel: LogLevel.Trace, scheduler: scheduler);
						}
					);

		/// <summary>
		/// With a single time span, the quiet period and the maximum burst length are the same.
		/// </summary>
		public static IObservable<TSource> ThrottleBursts<TSource>(
			this IObservable<TSource> source,
			TimeSpan dueTime,
			IScheduler scheduler,
			IRxLogger rxLogger = null) =>
				source.ThrottleBursts(dueTime, dueTime, scheduler, rxLogger);

		/// <summary>
		/// groupped <see cref="System.Reactive.Linq.Observable.Sample{TSource}(System.IObservable{TSource},System.TimeSpan)"/>.
		/// </summary>
		/// <typeparam name="TSource">Source type.</typeparam>
		/// <typeparam name="TKey">Group key type.</typeparam>
		/// <param name="source">Source observable.</param>
		/// <param name="keySelector">Group key selector.</param>
		/// <param name="duration">Time to sample.</param>
		/// <returns>Observable.</returns>
		public static IObservable<TSource> GroupedSample<TSource, TKey>(this IObservable<TSource> source, Func<TSource, TKey> keySelector, TimeSpan duration) =>
			source.GroupedSample(keySelector, duration, DefaultScheduler.Instance);

		/// <summary>
		/// groupped <see cref="System.Reactive.Linq.Observable.Sample{TSource}(System.IObservable{TSource},System.TimeSpan)"/>.
		/// </summary>
		/// <typeparam name="TSource">Source type.</typeparam>
		/// <typeparam name="TKey">Group key type.</typeparam>
		/// <param name="source">Source observable.</param>
		/// <param name="keySelector">Group key selector.</param>
		/// <param name="duration">Time to sample.</param>
		/// <param name="scheduler">Executing scheduler.</param>
		/// <returns>Observable.</returns>
		public static IObservable<TSource> GroupedSample<TSource, TKey>(
			this IObservable<TSource> source,
			Func<TSource, TKey> keySelector,
			TimeSpan duration,
			IScheduler scheduler) =>
				source
					.GroupByUntil(
						keySelector,
						_ => Observable.Timer(duration, scheduler))
					.SelectMany(g => g.TakeLast(1, scheduler));

		/// <summary>
		/// notify timeout within interval.
		/// </summary>
		/// <typeparam name="T">Source item type.</typeparam>
		/// <param name="source">Observable source.</param>
		/// <param name="keepAliveTime">Interval to check activity.</param>
		/// <param name="keepAliveMessage">Keep alive Message.</param>
		/// <param name="scheduler">scheduler.</param>
		/// <returns>Observable.</returns>
		public static IObservable<T> KeepAlive<T>(this IObservable<T> source, TimeSpan keepAliveTime, T keepAliveMessage, IScheduler scheduler) =>
			source.Publish(xs => xs.Merge(xs.NotifyTimeOut(keepAliveTime, keepAliveMessage, scheduler), scheduler));

		/// <summary>
		/// If there are no notification in timeOut, then get notification with <paramref name="timeOutMessage"/>.
		/// </summary>
		/// <typeparam name="T">Notification types.</typeparam>
		/// <param name="source">Notifying Observable.</param>
		/// <param name="timeOut">Interval to check.</param>
		/// <param name="timeOutMessage">If there are no notification in timeOut, then generate a notification with this content.</param>
		/// <param name="scheduler">Scheduler.</param>
		/// <returns>Notification observable.</returns>
		public static IObservable<T> NotifyTimeOut<T>(this IObservable<T> source, TimeSpan timeOut, T timeOutMessage, IScheduler scheduler) =>
			timeOut <= TimeSpan.Zero
				? source.Publish(xs => xs.TakeLast(0))
				: source
					.Publish(
						xs => xs
							.Buffer(timeOut, 1, scheduler)
							.Where(list => list.Count == 0)
							.Select(_ => timeOutMessage),
						timeOutMessage);

		/// <summary>
		/// Gives notification with previous item.
		/// </summary>
		/// <typeparam name="TSource">Type of Item.</typeparam>
		/// <param name="source">Source observable.</param>
		/// <returns>Observable giving tuple, that has first element previous and second current element.</returns>
		public static IObservable<Tuple<TSource, TSource>> PairWithPrevious<TSource>(this IObservable<TSource> source) =>
			source
				.Scan(Tuple.Create<TSource, TSource>(default, default), (acc, current) => Tuple.Create(acc.Item2, current));

		/// <summary>
		/// Replay the last source value at regular intervals when there is no source value.
		/// <para>If there are several source values in timeOut, only last one will replayed.</para>
		/// <para>If there are no source values, first given value will not be replayed as source value.</para>
		/// </summary>
		/// <typeparam name="T">Type of Item.</typeparam>
		/// <param name="source">Source observable.</param>
		/// <param name="timeOut">Interval to replay.</param>
		/// <param name="scheduler">Scheduler.</param>
		/// <param name="rxLogger">Optional logger.</param>
		/// <returns>Observable giving notification first and then replaying last value when there are no source input in timeOut.</returns>
		public static IObservable<T> ReplayAfterTimeOut<T>(this IObservable<T> source, TimeSpan timeOut, IScheduler scheduler, IRxLogger rxLogger = null) =>
			source.ReplayAfterTimeOut(timeOut, arg => arg, scheduler, rxLogger);

		/// <summary>
		/// Publish shares one subscription between the windows and WithLatestFrom, so the replayed
		/// item is always the latest source value and the source is not subscribed twice.
		/// </summary>
		public static IObservable<TResult> ReplayAfterTimeOut<TSource, TResult>(
			this IObservable<TSource> source,
			TimeSpan timeOut,
			Func<TSource, TResult> resultSelector,
			IScheduler scheduler,
			IRxLogger rxLogger = null)
		{
			// A zero or negative timeOut makes the result emit no values and only pass on
			// completion or error.
			rxLogger?.Write(LogLevel.Debug, nameof(ReplayAfterTimeOut), $"{timeOut}");
			// Each timeOut window that ends without an item emits false from Any, and that
			// triggers a replay. Nothing is replayed before the first source value, because
			// WithLatestFrom has no value yet.
			return
				timeOut <= TimeSpan.Zero
					? source.Publish(xs => xs.TakeLast(0, scheduler)).Select(resultSelector)
					: source
						.Publish(
							xs => xs
								.Log(rxLogger, "input", logLevel: LogLevel.Debug, scheduler: scheduler)
								.Window(timeOut, scheduler)
								.SelectMany(win => win.Any())
								.Where(b => !b)
								.Log(rxLogger, "no Item", logLevel: LogLevel.Debug, scheduler: scheduler)
								.WithLatestFrom(xs, (b, item) => resultSelector(item))
								.Log(rxLogger, "replay", logLevel: LogLevel.Debug, scheduler: scheduler));
		}

		/// <summary>
		/// Retry the source observable sequence when an exception is thrown with the specified delay between retry trigs.
		/// </summary>
		/// <typeparam name="T">Type of Item.</typeparam>
		/// <param name="source">Observable sequence.</param>
		/// <param name="dueTime">Delay between two retry trigs.</param>
		/// <returns>Observable sequence.</returns>
		public static IObservable<T> RetryWithDelay<T>(this IObservable<T> source, TimeSpan dueTime) =>
			source.RetryWithDelay(dueTime, DefaultScheduler.Instance);

		/// <summary>
		/// Retry the source observable sequence when an exception is thrown with the specified delay between retry trigs.
		/// </summary>
		/// <typeparam name="TSource">Type of Item.</typeparam>
		/// <param name="source">Observable sequence.</param>
		/// <param name="dueTime">Delay between two retry trigs.</param>
		/// <param name="scheduler">Scheduler for retry trig.</param>
		/// <param name="rxLogger">Logger.</param>
		/// <returns>Observable sequence.</returns>
		public static IObservable<TSource> RetryWithDelay<TSource>(this IObservable<TSource> source, TimeSpan dueTime, IScheduler scheduler, IRxLogger rxLogger = null)
		{
			// Every exception is retried, with no limit on the count.
			bool Always(Exception ex, int a) => true;
			return source.RetryWithDelay(
				(exception, i) => dueTime,
				Always,
				scheduler,
				rxLogger);
		}

		/// <summary>
		/// Retry the source observable sequence when an exception is thrown with the specified delay between retry trigs.
		/// </summary>
		/// <typeparam name="TSource">Type of data.</typeparam>
		/// <typeparam name="TException">Type of exception.</typeparam>
		/// <param name="source">Observable sequence.</param>
		/// <param name="dueTime">Delay between two retry trigs.</param>
		/// <param name="scheduler">Scheduler for retry trig.</param>
		/// <param name="exceptionTemplate">[for type only] Exception type to catch.</param>
		/// <param name="rxLogger">Logger.</param>
		/// <returns>Observable sequence.</returns>
		public static IObservable<TSource> RetryWithDelay<TSource, TException>(
			this IObservable<TSource> source,
			TimeSpan dueTime,
			IScheduler scheduler,
			TException exceptionTemplate = default,
			IRxLogger rxLogger = null) where TException : Exception
		{
			// Only exceptions of type TException are retried; any other exception ends the
			// sequence with that error.
			bool IsExceptionOfType(Exception ex, int a) => ex is TException;
			return source.RetryWithDelay(
				(exception, i) => dueTime,
				IsExceptionOfType,
				scheduler,
				rxLogger);
		}

		/// <summary>
		/// Retry the source observable sequence when an exception is thrown with the specified delay between retry trigs.
		/// </summary>
		/// <typeparam name="TSource">Type of data.</typeparam>
		/// <typeparam name="TException">Type of exception.</typeparam>
		/// <param name="source">Observable sequence.</param>
		/// <param name="dueTime">Delay between two retry trigs.</param>
		/// <param name="maxRetry">Max retry time.</param>
		/// <param name="scheduler">Scheduler for retry trig.</param>
		/// <param name="exceptionTemplate">[for type only] Exception type to catch.</param>
		/// <param name="rxLogger">Logger.</param>
		/// <returns>Observable sequence.</returns>
		public static IObservable<TSource> RetryWithDelay<TSource, TException>(
			this IObservable<TSource> source,
			TimeSpan dueTime,
			int maxRetry,
			IScheduler scheduler,
			TException exceptionTemplate = default,
			IRxLogger rxLogger = null)
			where TException : Exception =>
			source.RetryWithDelay(
				(exception, i) => dueTime,
				(ex, currentRetry) => ex is TException && currentRetry <= maxRetry,
				scheduler,
				rxLogger);

		/// <summary>
		/// Retry the source observable sequence when an exception is thrown with the specified delay between retry trigs.
		/// </summary>
		/// <typeparam name="TSource">Type of data.</typeparam>
		/// <param name="source">Observable sequence.</param>
		/// <param name="dueTime">Delay between two retry trigs.</param>
		/// <param name="maxRetry">Max retry time.</param>
		/// <param name="scheduler">Scheduler for retry trig.</param>
		/// <param name="rxLogger">Logger.</param>
		/// <returns>Observable sequence.</returns>
		public static IObservable<TSource> RetryWithDelay<TSource>(
			this IObservable<TSource> source,
			TimeSpan dueTime,
			int maxRetry,
			IScheduler scheduler,
			IRxLogger rxLogger = null) =>
				source.RetryWithDelay(
					(exception, i) => dueTime,
					(ex, currentRetry) => currentRetry <= maxRetry,
					scheduler,
					rxLogger);

		/// <summary>
		/// Retry the source observable sequence when an exception is thrown with the specified delay between retry trigs.
		/// </summary>
		/// <typeparam name="TSource">Type of data.</typeparam>
		/// <param name="source">Observable sequence.</param>
		/// <param name="dueTimeFunc"><c>Fund(exception, retry) => dueTime</c> Function to generate retry due time.</param>
		/// <param name="conditionFunc"><c>Func(exception, retry) => retryTest</c> Function to test retry condition.</param>
		/// <param name="scheduler">Scheduler for retry trig.</param>
		/// <param name="rxLogger">Logger.</param>
		/// <returns>Observable sequence.</returns>
		public static IObservable<TSource> RetryWithDelay<TSource>(
			this IObservable<TSource> source,
			[NotNull] Func<Exception, int, TimeSpan> dueTimeFunc,
			[NotNull] Func<Exception, int, bool> conditionFunc,
			IScheduler scheduler,
			IRxLogger rxLogger = null)
		{
			if (source == null) throw new ArgumentNullException(nameof(source));
			if (conditionFunc == null) throw new ArgumentNullException(nameof(conditionFunc));
			if (dueTimeFunc == null) throw new ArgumentNullException(nameof(dueTimeFunc));

			// The retry number passed to both functions starts at 1; for example, the third
			// failure calls conditionFunc(ex, 3). The maxRetry overloads therefore allow exactly
			// maxRetry retries.
			return
				source.RetryWhen(exObservable => exObservable
					.SelectMany(
						(ex, cnt) =>
							Observable
								.If(
									() => conditionFunc(ex, cnt + 1),
									Observable.Timer(dueTimeFunc(ex, cnt + 1), scheduler),
									Observable.Throw<long>(ex))
								.Log(rxLogger, "retry trigger", logLevel: LogLevel.Debug, scheduler: scheduler)));
		}

		/// <summary>
		/// Sample source observable by specified observable.
		/// </summary>
		/// <typeparam name="TSource">Type of data.</typeparam>
		/// <typeparam name="TTrigger">Type of switch information.</typeparam>
		/// <param name="source">Source observable.</param>
		/// <param name="trigger">Observable creating observer.</param>
		/// <param name="isStartTrigger">Function to test trigger value determine start sampling.</param>
		/// <param name="bufferTimeSpan">Sample interval, If this is zerio, collect everytime.</param>
		/// <param name="scheduler">Trigger time scheduler.</param>
		/// <returns>Sampled observable.</returns>
		public static IObservable<IList<TSource>> SampleBufferIf<TSource, TTrigger>(
			this IObservable<TSource> source,
			IObservable<TTrigger> trigger,
			Func<TTrigger, bool> isStartTrigger,
			TimeSpan bufferTimeSpan,
			IScheduler scheduler) =>
				trigger
					.Publish(
						xs =>
						{
							// DistinctUntilChanged stops repeated start values from reopening the
							// window, which would restart the current buffer.
							var windowOpen = xs.Where(isStartTrigger).DistinctUntilChanged();
							// Repeated stop values are likewise collapsed, so only a change from
							// start to stop closes the window.
							var windowClose = xs.Where(t => !isStartTrigger(t)).DistinctUntilChanged();
							return source.SampleBufferIf(windowOpen, windowClose, bufferTimeSpan, scheduler);
						});

		/// <summary>
		/// Sample source observable by specified observable.
		/// </summary>
		/// <typeparam name="TSource">Type of data.</typeparam>
		/// <typeparam name="TTriggerOpen">Type of switch information for sampling window open.</typeparam>
		/// <typeparam name="TTriggerClose">Type of switch information for sampling window close.</typeparam>
		/// <param name="source">Source observable.</param>
		/// <param name="windowOpen">Observable creating observer.</param>
		/// <param name="windowClose">Observable closing observer.</param>
		/// <param name="bufferTimeSpan">Sample interval, If this is zerio, collect everytime.</param>
		/// <param name="scheduler">Trigger time scheduler.</param>
		/// <returns>Sampled observable.</returns>
		public static IObservable<IList<TSource>> SampleBufferIf<TSource, TTriggerOpen, TTriggerClose>(
			this IObservable<TSource> source,
			IObservable<TTriggerOpen> windowOpen,
			IObservable<TTriggerClose> windowClose,
			TimeSpan bufferTimeSpan,
			IScheduler scheduler) =>
				source
					.Publish(
						xs =>
							xs
								.Window(windowOpen, _ => windowClose)
								.Switch()
								.Buffer(bufferTimeSpan, scheduler)
								.Where(buffer => buffer.Any()));

		/// <summary>
		/// Sample that takes the first value in timeSpan window.
		/// </summary>
		/// <typeparam name="T">Type of Item.</typeparam>
		/// <param name="source">Source observable.</param>
		/// <param name="timeSpan">Time span window to take the first value.</param>
		/// <param name="scheduler">Scheduler.</param>
		/// <returns>Observable sampled by <paramref name="timeSpan"/>.</returns>
		public static IObservable<T> SampleFirst<T>(this IObservable<T> source, TimeSpan timeSpan, IScheduler scheduler)
			=> source.Publish(
				xs =>
				{
					// The windows are shared through Publish so that the head and tail branches
					// see the same windows instead of creating two separate sets.
					var windows = xs.Window(timeSpan, scheduler);
					// In each window, the tail emits the last value only when the window held at
					// least two values, at window close.
					IObservable<T> Tail(IObservable<IObservable<T>> window) => window.SelectMany(win => win.Skip(1).TakeLast(1));
					// Each window therefore yields its first value immediately and its last value
					// at the end; for example, the values a, b, c in one window give a and then c.
					return windows.Publish(window => window.SelectMany(win => win.Take(1)).Merge(Tail(window)));
				});

		/// <summary>
		/// sample source observable by specified observable.
		/// </summary>
		/// <typeparam name="TSource">Type of data.</typeparam>
		/// <typeparam name="TTrigger">Type of switch information.</typeparam>
		/// <param name="source">Source observable.</param>
		/// <param name="trigger">Observable creating observer.</param>
		/// <param name="isStartTrigger">Function to test trigger value determine start sampling.</param>
		/// <returns>Sampled observable.</returns>
		public static IObservable<TSource> SampleIf<TSource, TTrigger>(this IObservable<TSource> source,
			IObservable<TTrigger> trigger,
			Func<TTrigger, bool> isStartTrigger) =>
				trigger
					.Publish(
						xs =>
						{
							var windowOpen = xs.Where(isStartTrigger).DistinctUntilChanged();
							var windowClose = xs.Where(t => !isStartTrigger(t)).DistinctUntilChanged();
							return source.SampleIf(windowOpen, windowClose);
						});

		/// <summary>
		/// sample source observable by specified observable.
		/// </summary>
		/// <typeparam name="TSource">Type of data.</typeparam>
		/// <typeparam name="TTriggerOpen">Type of switch information for sampling window open.</typeparam>
		/// <typeparam name="TTriggerClose">Type of switch information for sampling window close.</typeparam>
		/// <param name="source">Source observable.</param>
		/// <param name="windowOpen">Observable creating observer.</param>
		/// <param name="windowClose">Observable closing observer.</param>
		/// <returns>Sampled observable.</returns>
		public static IObservable<TSource> SampleIf<TSource, TTriggerOpen, TTriggerClose>(
			this IObservable<TSource> source,
			IObservable<TTriggerOpen> windowOpen,
			IObservable<TTriggerClose> windowClose) =>
				source
					.Publish(
						xs =>
							xs.Window(windowOpen, _ => windowClose).Switch());

		/// <summary>
		/// Same as Observable.TakeWhile operator,
		/// but also takes the last element for which the <paramref name="predicate"/> is <b>false</b>.
		/// </summary>
		/// <typeparam name="TSource">Type of Item.</typeparam>
		/// <param name="source">Source observable.</param>
		/// <param name="predicate">Predicate to apply to each Item.</param>
		/// <returns>Observable with Items until predicate is <b>false</b> (and the first Item for which <paramref name="predicate"/> is <b>false</b>).</returns>
		public static IObservable<TSource> TakeWhileInclusive<TSource>(this IObservable<TSource> source,
			Func<TSource, bool> predicate) =>
				source
					.Publish(
						xs =>
							xs.TakeUntil(xs.SkipWhile(predicate).Skip(1)));
	}
}
