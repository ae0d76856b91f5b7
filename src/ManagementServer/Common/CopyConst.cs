namespace ManagementServer.Common {
    using System;

    /// <summary>
    /// Members take implicit values: PlainText 0, Summary 1, Details 2. Adding a member anywhere
    /// but the end renumbers the ones after it, which changes any value stored or sent as a number.
    /// </summary>
    public enum LogFileType {
        /// <summary>
        /// Simple log file with timestamped rows.
        /// </summary>
        PlainText,

        Summary,

        Details,
    }
}

namespace ServiceController {
    /// <summary> 
    /// The Windows service startup state values
    /// </summary>
    public enum WindowsServiceStartupTypes {
        /// <summary> 
        /// Auto
        /// </summary>
        Auto = 0,
        /// <summary> 
        /// Manual
        /// </summary>
        Manual,
        /// <summary> 
        /// Boot
        /// </summary>
        Boot,
        /// <summary> 
        /// System
        /// </summary>
        System,
        /// <summary> 
        /// Disabled
        /// </summary>
        Disabled,
        /// <summary>
        /// Automatic (Delayed Start)
        /// </summary>
        AutomaticDelayedStart
    }

    /// <summary> 
    /// The change type values
    /// </summary>
    public enum WindowsServiceStartupChangeTypes {
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = 0,
        /// <summary> 
        /// Auto
        /// </summary>
        Automatic,
        /// <summary> 
        /// Manual
        /// </summary>
        Manual,
        /// <summary> 
        /// Boot
        /// </summary>
        Boot,
        /// <summary> 
        /// System
        /// </summary>
        System,
        /// <summary> 
        /// Disabled
        /// </summary>
        Disabled,
        /// <summary>
        /// Automatic (Delayed Start)
        /// </summary>
        AutomaticDelayedStart
    }

}

namespace System.Linq {
    /// <summary>
    /// Specifies whether PLINQ should partition a query.
    /// </summary>
    public enum ParallelExecutionMode {
        /// <summary>
        /// Specifies that PLINQ partition the query only if it can determine that partitioning 
        /// will speed up the query.
        /// </summary>
        Default,

        /// <summary>
        /// Specifies that PLINQ should partition the query, even if it reverts to sequential execution.
        /// </summary>
        ForceParallelism,
    }

    /// <summary>
    /// This class is used to specify the buffering mode of a parallel merge.
    /// </summary>
    public enum ParallelMergeOptions {
        ///<summary>
        /// This option specifies the default merge type, which currently is <see cref="ParallelMergeOptions.AutoBuffered"/>.
        ///</summary>
        Default = 0,

        ///<summary>
        /// This option specifies that the merge should output results as soon as they are available, without
        /// attempting to pre-read the results into a temporary buffer. This can be faster, but it is not 
        /// deterministic.
        ///</summary>
        NotBuffered = 1,

        ///<summary>
        /// This option specifies that the merge should retrieve results in chunks and buffer the chunks 
        /// to reduce synchronization overhead. This option uses more memory than <see cref="ParallelMergeOptions.NotBuffered"/>,
        /// but it can still be used with infinite or very large data streams.
        ///</summary>
        AutoBuffered = 2,

        ///<summary>
        /// This option specifies that the merge should retrieve all results and fully buffer them before 
        /// yielding any results to the consumer. This option causes the entire query to be evaluated
        /// before the first element is yielded, which will use more memory when the merge is large.
        /// However, for some queries it may be faster.
        ///</summary>
        FullyBuffered = 3,
    }
}

namespace System.Linq.Parallel {
    #region IMergeHelper
    /// <summary>
    /// Internal enum that specifies the various aggregation options supported by a query. A
    /// query can be commutative, associative, and/or need to see ordered inputs.
    /// </summary>
    /// <remarks>
    /// <para>A query is commutative if the reduce function used is commutative, eg. 
    /// f(x, y) == f(y, x), and therefore any permutation of ordering of merges will yield the result.</para>
    /// 
    /// <para>A query is associative if the reduce function used is associative, 
    /// eg. f(f(x,y),z) = f(x,f(y,z)), and therefore inner entities can be merged together prior 
    /// to others without breaking the final results.</para>
    /// 
    /// <para>A query is order sensitive if the results need to be seen in order.  <see cref="System.Linq.Parallel.QueryAggregationOptions"/></para>
    /// </remarks>
    [Flags]
    internal enum QueryAggregationOptions {
        /// <summary>
        /// Neither property holds, so merges can be neither reordered nor grouped early.
        /// </summary>
        None = 0x0,
        /// <summary>
        /// Bit 0x1.
        /// </summary>
        Associative = 0x1,
        /// <summary>
        /// Bit 0x2.
        /// </summary>
        Commutative = 0x2,
        /// <summary>
        /// Value 3, both bits set. Checking for both needs (options &amp; AssociativeCommutative)
        /// == AssociativeCommutative; a nonzero result alone shows only one of them.
        /// </summary>
        AssociativeCommutative = Associative | Commutative,
    }

    /// <summary>
    /// Internal interface for executing a merge.
    /// </summary>
    /// <typeparam name="TInputOutput"></typeparam>
    internal interface IMergeHelper<TInputOutput> {
        /// <summary>
        /// Executes the merging logic up front. This is possible for most merges (except the fully
        /// streaming ones obviously) because we just wait for all inputs to finish being consumed.
        /// </summary>
        void Execute();

        /// <summary>
        /// Retrieves an enumerator over the output collection.
        /// </summary>
        /// <returns>An enumerator.</returns>
        System.Collections.Generic.IEnumerator<TInputOutput> GetEnumerator();

        /// <summary>
        /// Retrieves the contents of the merge as an array.
        /// </summary>
        /// <returns>The contents.</returns>
        TInputOutput[] GetResultsAsArray();
    }
    #endregion
                            
    #region IParallelPartitionable
    /// <summary>
    /// Interface that will be used by the code generator to algorithmically partition input collections for
    /// consumption by multiple threads concurrently. The partitioning must be deterministic; e.g. calling Partition
    /// multiple times, or Item n times, must produce the exact same result each and every time.
    /// </summary>
    /// <typeparam name="T">The type of the elements in the collection.</typeparam>
    internal interface IParallelPartitionable<T> {
        /// <summary>
        /// Creates a set of enumerators, one for each partition, to walk this collection.
        /// </summary>
        /// <param name="partitionCount">The number of desired partitions.</param>
        /// <returns>An array of enumerators, one per partition.</returns>
        QueryOperatorEnumerator<T, int>[] GetPartitions(int partitionCount);
    }
    #endregion

    #region IPartitionedStreamRecipient
    /// <summary>
    /// An interface to support discovery and receiving per-channel data via a provided lambda function
    /// by one of the tasks.
    /// </summary>
    internal interface IPartitionedStreamRecipient<TElement> {
        /// <summary>
        /// This method is called after a child query has been run asynchronously to deliver results.
        /// Consumers can then retrieve those results during enumeration.
        /// </summary>
        /// <param name="partitionedStream">Streams of results.</param>
        void Receive<TKey>(PartitionedStream<TElement, TKey> partitionedStream);
    }
    #endregion PartitionedStreamRecipient

    #region OrdinalIndexState enumeration
    /// <summary>
    /// A state used to indicate the likelihood that two elements in a conceptual left input have
    /// been paired up correctly with indices from a right input. For example, if a data source
    /// was chunk-partitioned to more than one partition and then zipped, we would have reason
    /// to believe that elements were paired improperly and we would need to use a slower
    /// index comparison technique. Possible states are ranked.
    /// </summary>
    internal enum OrdinalIndexState : byte {
        // NOTE: Do not reorder -- queries comparing rankings depend on this.

        /// <summary>
        /// Elements cannot be correctly matched with indices by this partition due to interaction
        /// effect from another partition.
        /// </summary>
        Indexible = 0,

        /// <summary>
        /// Elements are indexed correctly and their indices are increasing.
        /// </summary>
        Correct = 1,

        /// <summary>
        /// Elements are indexed correcly and their indices are increasing, but there may be gaps
        /// (due to filtering, for example).
        /// </summary>
        Increasing = 2,

        /// <summary>
        /// Elements are indexed correctly, but the indices are shuffled.
        /// </summary>
        Shuffled = 3,
    }
    #endregion
}

namespace System.Threading {
    /// <summary>
    /// Defines several flags that Initialize method of Lazy supports.
    /// </summary>
    public enum LazyThreadSafetyMode {
        /// <summary>
        /// This mode makes no thread safety guarantees around the lazy object.
        /// </summary>
        None = 0,

        /// <summary>
        /// Initialize method is thread safe, and concurrent attempts to publish are possible for IsValueCreated == false.
        /// </summary>
        PublicationOnly = 1,

        /// <summary>
        /// Initialize method is thread safe, and only one attempt to publish is performed with IsValueCreated == false.
        /// </summary>
        ExecutionAndPublication = 2,
    }
}

namespace System.Threading.Tasks {
    /// <summary>
    /// Provides an interface for custom work items.
    /// </summary>
    internal interface IThreadPoolWorkItem {
        /// <summary>
        /// Executes the work item.
        /// </summary>
        void ExecuteWorkItem();

        /// <summary>
        /// After being aborted on .Net 4.0, execute any remaining tasks.
        /// </summary>
        /// <param name="tae"></param>
        void MarkAborted(ThreadAbortException tae);
    }

    /// <summary>
    /// Represents a half-open range [From,To)
    /// </summary>
    internal struct IndexRange {
        /// <summary>
        /// The range is half-open. For example, m_nFromInclusive 10 and m_nToExclusive 15 cover
        /// indices 10 to 14, five in all. Equal bounds mean an empty range.
        /// </summary>
        internal long m_nFromInclusive;
        internal long m_nToExclusive;
        /// <summary>
        /// Shared&lt;long&gt; holds its value in a separate object, so every copy of this struct
        /// reads and advances the same offset.
        /// </summary>
        internal Shared<long> m_nSharedCurrentIndexOffset; //shared zero-based 
        /// <summary>
        /// Kept as an int, a type the Interlocked methods accept where bool is not.
        /// </summary>
        internal int m_bRangeFinished;
    }

    /// <summary>
    /// Internal options to control behavior adjustments. 
    /// </summary>
    [Serializable]
    [Flags]
    internal enum InternalTaskOptions {
        /// <summary>
        /// Specifies "No internal task options"
        /// </summary>
        None,

        /// <summary>
        /// This flags is a bit vector which encompasses all "internal" control options
        /// </summary>
        InternalOptionsMask = 0xFF00,

        /// <summary>
        /// Internal flags must stay inside InternalOptionsMask (0xFF00), clear of the
        /// TaskCreationOptions bits below 0x100. For example, ContinuationTask | LongRunning =
        /// 0x0202, and masking with 0xFF00 leaves 0x0200.
        /// </summary>
        ChildReplica = 0x0100,

        ContinuationTask = 0x0200,

        PromiseTask = 0x0400,

        /// <summary>
        /// Each internal value is a distinct single bit. A new one must take a bit of 0xFF00 that
        /// no other member uses.
        /// </summary>
        SelfReplicating = 0x0800,

        /// <summary>
        /// Specifies that the task will be queued by the runtime before handing it over to the user.
        /// This flag will be used to skip the cancellationtoken registration step, which is only meant
        /// for unstarted tasks.
        /// </summary>
        QueuedByRuntime = 0x2000,
    };

    /// <summary>
    /// Public task creation flags, each a single bit below 0x100 so none collides with
    /// InternalTaskOptions. They combine with |, for example LongRunning | AttachedToParent = 0x06.
    /// </summary>
    [Serializable]
    [Flags]
    public enum TaskCreationOptions {
        /// <summary>
        /// Specifies that the default behavior should be used.
        /// </summary>
        None = 0x0,

        /// <summary>
        /// A hint to a <see cref="System.Threading.Tasks.TaskScheduler">TaskScheduler</see> to schedule a
        /// task in as fair a manner as possible, meaning that older tasks will be scheduled before newer ones.
        /// </summary>
        PreferFairness = 0x01,

        /// <summary>
        /// Specifies that a task will be a long-running, course-grained operations. It provides
        /// a hint to the <see cref="TaskScheduler"/> that oversubscription may be
        /// warranted.
        /// </summary>
        LongRunning = 0x02,

        /// <summary>
        /// Specifies that a task is attached to a parent in the task hierarchy.
        /// </summary>
        AttachedToParent = 0x04,
    }

}
