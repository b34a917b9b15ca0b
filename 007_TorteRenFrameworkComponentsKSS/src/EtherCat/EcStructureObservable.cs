/*
 * Builds reactive pipelines that turn an ENI file and a hook file into lists of EcElement and then
 * into change sets. The ENI file is parsed once on the scheduler, and the hook file is parsed
 * again on each file-system event. The two streams are joined with Concat, so hook results are
 * only observed after the ENI sequence completes. MergeChanges with EcMergeStrategy turns the
 * successive lists into change elements, and each stage logs through the optional IRxLogger.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using TorteRen.Core;
using TorteRen.Framework.Components.KSS.EtherCat.Implementation;
using Landalia.Reactive;
using Landalia.Reactive.FileSystem;
using Landalia.Reactive.Logger;
using Landalia.Reactive.MergeChanges;

namespace TorteRen.Framework.Components.KSS.EtherCat
{
    public static class EcStructureObservable
    {
        /// <summary>
        /// Emits each change batch as one list; CreateChangesObservable below builds the same chain
        /// but flattens the batches into single changes.
        /// </summary>
        public static IObservable<IEnumerable<ChangeElement<EcElement>>> CreateChangeListObservable(
                this IObservable<IEnumerable<EcElement>> eniObservable,
                IObservable<IEnumerable<EcElement>> hookFileObservable,
                IScheduler scheduler,
                IRxLogger logger) =>
            eniObservable
                .Concat(hookFileObservable)
                .MergeChanges(true, new EcMergeStrategy())
                .Log(logger, "ecChangeListStream", LogLevel.Trace, scheduler: scheduler);

        public static IObservable<ChangeElement<EcElement>> CreateChangesObservable(
            IObservable<IEnumerable<EcElement>> eniObservable,
            IObservable<IEnumerable<EcElement>> hookFileObservable,
            IScheduler scheduler,
            IRxLogger logger) =>
            eniObservable
                .Concat(hookFileObservable)
                .MergeChanges(true, new EcMergeStrategy())
                .SelectMany(changes => changes)
                .Log(logger, "ecChangesStream", LogLevel.Trace, scheduler: scheduler);

        public static IObservable<IEnumerable<EcElement>> EniToObservable(
            this IFileInfo eniFile,
            IScheduler scheduler,
            IRxLogger logger = null) =>
            Observable.Start(() => EniParser.Parse(eniFile), scheduler)
                .Log(logger, $"afterEniParse_{eniFile.Name}", LogLevel.Debug, selector: JoinEcElements, scheduler: scheduler);

        public static IObservable<IEnumerable<EcElement>> WatchHookFile(
            IFileInfo hookFile,
            TimeSpan delayTime,
            IScheduler scheduler,
            IRxLogger logger = null) =>
            ObservableFileSystemWatcher
                .ObserveFileChangesWithInitialState(hookFile, delayTime, 1, scheduler)
                .Where(c => !c.IsDirectory)
                .Log(logger, $"afterFWHook_{hookFile.Name}", LogLevel.Debug, scheduler: scheduler)
                .Select(changed => hookFile)
                .Select(HookParser.ParseHook)
                .Log(logger, $"afterHookParse_{hookFile.Name}", LogLevel.Debug, selector: JoinEcElements, scheduler: scheduler);

        /// <summary>
        /// Puts each element on its own indented line; for two elements A and B the result is
        /// "\r\n\tA, \r\n\tB".
        /// </summary>
        private static string JoinEcElements(IEnumerable<EcElement> ecElements) =>
            string.Join(", ", ecElements.Select(ec => $"\r\n\t{ec}"));
    }
}
