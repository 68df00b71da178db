/*
 * Runs HART request/response exchanges as a master over a serial port. Callers queue Transaction
 * objects through Send, with either a completion delegate or a wait handle. A single background
 * thread, started by the constructor, takes them one at a time: it writes the frame, collects the
 * answer within link timing windows, repeats the attempt on silence or errors, and finally passes
 * the outcome to FinalizeTransaction. Responses marked for keeping stay in a list until
 * GetResponse removes them by request id. The request queue and response list are shared between
 * callers and that thread and are each guarded by a lock on the collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace LORVINOR.FT.Communication.Hart
{
    /// <summary>
    /// The port is opened and the worker started in the constructor, so an instance is live as soon
    /// as it exists; Close or Dispose ends it.
    /// </summary>
    public class HartMaster : IDisposable
    {
        /// <summary>
        /// Singly linked FIFO that also allows removing an item from the middle. It does no locking
        /// of its own, so HartMaster locks on the instance around each use.
        /// </summary>
        private class ChainedQueue<T> : IEnumerable<T>, System.Collections.IEnumerable
        {
            private class ChainedQueueItem<TItem>
            {
                public readonly TItem Item;
                public ChainedQueueItem<TItem> Next = null;

                public ChainedQueueItem(TItem item)
                {
                    Item = item;
                }
            }
            private ChainedQueueItem<T> head, tail;
            /// <summary>
            /// revision changes on each Enqueue, Dequeue and successful Remove, which lets open
            /// enumerators detect modification.
            /// </summary>
            private int count, revision;


            public ChainedQueue()
            {
            }


            public int Count
            {
                get { return count; }
            }


            /// <summary>
            /// Unlinks all nodes at once by dropping head and tail.
            /// </summary>
            public void Clear()
            {
                head = null;
                tail = null;
                count = 0;
            }


            /// <summary>
            /// Null items are rejected, so a null from Dequeue or Peek can only mean the queue is
            /// empty.
            /// </summary>
            public void Enqueue(T item)
            {
                if (item == null)
                    throw new ArgumentException("'item' mst not be null!", "item");

                ChainedQueueItem<T> queueItem = new ChainedQueueItem<T>(item);
                if (tail == null)
                {
                    head = queueItem;
                    tail = queueItem;
                }
                else
                {
                    tail.Next = queueItem;
                    tail = queueItem;
                }
                count++;
                revision++;
            }


            /// <summary>
            /// Returns default(T) instead of throwing when empty. It clears tail when the last node
            /// leaves, so the next Enqueue starts a new chain.
            /// </summary>
            public T Dequeue()
            {
                if (head == null)
                    return default(T);

                T item = head.Item;
                head = head.Next;
                if (head == null)
                    tail = null;

                count--;
                revision++;

                return item;
            }

            public T Peek()
            {
                if (head == null)
                    return default(T);

                return head.Item;
            }

            /// <summary>
            /// Removes the first item that Equals the argument; for Transaction this is reference
            /// equality, since it does not override Equals. Head and tail are kept consistent when
            /// the removed node sits at either end.
            /// </summary>
            public bool Remove(T item)
            {
                ChainedQueueItem<T> current = head, previous = null;

                for (; current != null; current = current.Next)
                {
                    T currentItem = current.Item;

                    if (currentItem.Equals(item))
                    {
                        if (current == head)
                        {
                            head = head.Next;
                            if (head == null)
                                tail = null;
                        }
                        else
                        {
                            previous.Next = current.Next;
                            if (current == tail)
                                tail = previous;
                        }

                        count--;
                        revision++;
                        return true;
                    }

                    previous = current;
                }

                return false;
            }


            public IEnumerator<T> GetEnumerator()
            {
                return new ChainedQueueEnumerator(this);
            }


            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return new ChainedQueueEnumerator(this);
            }


            /// <summary>
            /// Walks the live nodes rather than a copy. Any change to the queue after the
            /// enumerator was created makes the next MoveNext throw.
            /// </summary>
            private class ChainedQueueEnumerator : IEnumerator<T>
            {
                ChainedQueueItem<T> currentItem;
                ChainedQueue<T> queue;
                int queueRevision;

                public ChainedQueueEnumerator(ChainedQueue<T> queue)
                {
                    this.queue = queue;
                    this.queueRevision = queue.revision;
                    this.currentItem = null;
                }


                public T Current
                {
                    get
                    {
                        if (currentItem == null)
                            throw new InvalidOperationException("Enumeration not started yet");

                        return currentItem.Item;
                    }
                }


                object System.Collections.IEnumerator.Current
                {
                    get { return this.Current; }
                }


                /// <summary>
                /// The first call moves to head; later calls follow Next until it is null.
                /// </summary>
                public bool MoveNext()
                {
                    if (queue.revision != queueRevision)
                        throw new InvalidOperationException("ChainedQueue class changed while enumerating through it!");
                    if (currentItem == null)
                    {
                        if (queue.head == null)
                            return false;

                        currentItem = queue.head;
                        return true;
                    }
                    else if (currentItem.Next == null)
                        return false;

                    currentItem = currentItem.Next;
                    return true;
                }


                public void Reset()
                {
                    this.currentItem = null;
                }


                public void Dispose()
                {
                    this.queue = null;
                    this.currentItem = null;
                }
            }
        }


        /// <summary>
        /// One queued request plus its completion options. Retries counts the re-sends still
        /// allowed and is decremented by the worker thread.
        /// </summary>
        private class Transaction
        {
            public HartRequest Request;
            public int Retries;
            public EventWaitHandle WaitHandle;
            public ISynchronizeInvoke CompletedTarget;
            public HartRequestCompletedDelegate CompletedDelegate;
            public bool EnqueueResponse;
        }


        /// <summary>
        /// A transaction gets CommErrorRetries + 1 attempts: with the default 2, the frame is sent
        /// up to three times.
        /// </summary>
        const byte CommErrorRetriesDefault = 2;
        const byte DefaultPreambleCountDefault = 5;
        /// <summary>
        /// Seeded randomly in the constructor and advanced by NextRequestId.
        /// </summary>
        uint requestId;
        Thread hartThread;
        /// <summary>
        /// Volatile so the worker sees the flag set by Close on another thread without extra
        /// locking.
        /// </summary>
        volatile bool stopThread;
        byte commErrorRetries = CommErrorRetriesDefault;
        byte defaultPreambleCount = DefaultPreambleCountDefault;
        MasterType masterType;
        SerialPort serialPort;
        ChainedQueue<Transaction> requestQueue = new ChainedQueue<Transaction>();
        List<HartResponse> responses = new List<HartResponse>();
        HartProtocolLogDelegate loggingCallback;


        /// <summary>
        /// Opens the port immediately, so an unavailable port throws here before the worker exists.
        /// The initial request id is random, between 0 and Int32.MaxValue - 1.
        /// </summary>
        public HartMaster(MasterType masterType, string comPort, int baudRate, byte dataBits = 8, System.IO.Ports.StopBits stopBits = System.IO.Ports.StopBits.One,
            System.IO.Ports.Parity parity = System.IO.Ports.Parity.Odd, System.IO.Ports.Handshake handShake = System.IO.Ports.Handshake.None)
        {
            requestId = (uint)new Random().Next(0, Int32.MaxValue);

            this.masterType = masterType;

            serialPort = new System.IO.Ports.SerialPort(comPort, baudRate, parity, dataBits, stopBits);
            serialPort.Handshake = handShake;
            serialPort.Encoding = Encoding.ASCII;
            serialPort.Open();

            stopThread = false;
            hartThread = new Thread(this.HartThreadFunc);
            hartThread.Name = "HartMaster";
            hartThread.IsBackground = true;
            hartThread.Start();
        }


        /// <summary>
        /// The callback runs on the worker thread with each request as it is sent, each accepted
        /// response, and each empty response made after the last retry. Frames from other talkers
        /// and frames retried for a communication error are not passed to it.
        /// </summary>
        public void LogProtocol(HartProtocolLogDelegate loggingCallback)
        {
            this.loggingCallback = loggingCallback;
        }


        /// <summary>
        /// Read by the worker each time it builds a frame, so a change applies from the next send
        /// on.
        /// </summary>
        public byte DefaultPreambleCount
        { 
            get
            {
                return this.defaultPreambleCount; 
            }
            set
            {
                this.defaultPreambleCount = value; 
            }
        }


        /// <summary>
        /// Copied into each transaction at Send time; a change does not affect transactions already
        /// queued.
        /// </summary>
        public byte CommErrorRetries
        {
            get
            {
                return this.commErrorRetries;
            }
            set
            {
                this.commErrorRetries = value;
            }
        }


        /// <summary>
        /// Increments under lock(this) and returns the new value, so concurrent callers get
        /// distinct ids; after UInt32.MaxValue it wraps to 0.
        /// </summary>
        public uint NextRequestId
        {
            get
            {
                uint nextRequestId;
                lock (this)
                {
                    this.requestId++;
                    nextRequestId = this.requestId;
                }
                return nextRequestId;
            }
        }


        public MasterType MasterType
        {
            get
            {
                return this.masterType;
            }
        }


        /// <summary>
        /// Finds the first stored response whose attached request has this id and removes it, so
        /// each response can be fetched only once. Returns null if the transaction has not
        /// finished, did not ask to keep its response, or was already fetched.
        /// </summary>
        public HartResponse GetResponse(uint requestId)
        {
            HartResponse response = null;
            lock (this.responses)
            {
                for (int i = 0; i < this.responses.Count; i++)
                {
                    if (this.responses[i].Request.RequestId == requestId)
                    {
                        response = this.responses[i];
                        this.responses.RemoveAt(i);
                        break;
                    }
                }
            }

            return response;
        }


        /// <summary>
        /// Only transactions still waiting in the queue can be removed; one already taken by the
        /// worker is not found, and the call returns false. Returning right after Remove matters,
        /// because the enumerator throws once the queue has changed.
        /// </summary>
        public bool RemoveRequest(uint requestId)
        {
            lock (this.requestQueue)
            {
                foreach (var r in this.requestQueue)
                {
                    if (r.Request.RequestId == requestId)
                    {
                        this.requestQueue.Remove(r);
                        return true;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Sets the stop flag and waits for the worker to finish its current pass, including any
        /// sleep. When called from the worker itself, as from a completion delegate invoked
        /// directly, it skips the Join, which would wait on its own thread. Queued transactions are
        /// dropped without FinalizeTransaction, so their wait handles are not set and their
        /// delegates are not called.
        /// </summary>
        public void Close()
        {
            stopThread = true;

            if (this.hartThread != null)
            {
                if (this.hartThread.ManagedThreadId != Thread.CurrentThread.ManagedThreadId)
                    this.hartThread.Join();
                this.hartThread = null;
            }

            serialPort.Close();
            this.requestQueue.Clear();
            this.responses.Clear();
        }


        /// <summary>
        /// Completion is reported only through completedDelegate: via completedTarget.BeginInvoke
        /// when a target is given, otherwise directly on the worker thread. The response is kept
        /// for GetResponse only if enqueueResponse is true.
        /// </summary>
        public void Send(HartRequest request, HartRequestCompletedDelegate completedDelegate, ISynchronizeInvoke completedTarget = null, bool enqueueResponse = false)
        {
            var transaction = new Transaction();
            transaction.Request = request;
            transaction.Retries = this.commErrorRetries;
            transaction.CompletedTarget = completedTarget;
            transaction.CompletedDelegate = completedDelegate;
            transaction.EnqueueResponse = enqueueResponse;

            EnqueueTransaction(transaction);
        }


        /// <summary>
        /// Returns a manual-reset handle that the worker sets when the transaction ends. By default
        /// the response is kept, so after the wait, GetResponse with the request's id retrieves it.
        /// </summary>
        public WaitHandle Send(HartRequest request, bool enqueueResponse = true)
        {
            var transaction = new Transaction();
            transaction.Request = request;
            transaction.Retries = this.commErrorRetries;
            transaction.WaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
            transaction.EnqueueResponse = enqueueResponse;

            EnqueueTransaction(transaction);

            return transaction.WaitHandle;
        }


        private void EnqueueTransaction(Transaction r)
        {
            lock (this.requestQueue)
            {
                this.requestQueue.Enqueue(r);
            }
        }

        /// <summary>
        /// Returns null when nothing is queued, which tells the worker to idle.
        /// </summary>
        private Transaction DequeueTransaction()
        {
            object transaction = null;
            lock (this.requestQueue)
            {
                if (this.requestQueue.Count > 0)
                    transaction = this.requestQueue.Dequeue();
            }
            return transaction as Transaction;
        }


        /// <summary>
        /// Attaches the request to the response so GetResponse can match it, stores it if asked,
        /// and sets the wait handle before running the delegate. With a target, the delegate runs
        /// later via BeginInvoke; without one, it runs synchronously here, so a slow delegate
        /// delays all further traffic.
        /// </summary>
        void FinalizeTransaction(Transaction t, HartResponse response)
        {
            if (response != null)
            {
                response.Request = t.Request;
                if (t.EnqueueResponse)
                {
                    lock (this.responses)
                    {
                        this.responses.Add(response);
                    }
                }
            }
            if (t.WaitHandle != null) 
            { 
                t.WaitHandle.Set(); 
            }
            if (t.CompletedDelegate != null) 
            {
                if (t.CompletedTarget != null)
                {
                    t.CompletedTarget.BeginInvoke(t.CompletedDelegate, new object[] { response });
                }
                else t.CompletedDelegate(response);
            }
        }


        /// <summary>
        /// The timing values come from HartDefs for the port's baud rate and are used as
        /// millisecond sleeps and deadlines. Each pass of the loop either idles or makes one
        /// attempt for the current transaction. The transaction variable survives across passes, so
        /// a failed attempt is repeated until the transaction is finalized.
        /// </summary>
        void HartThreadFunc()
        {
            int linkQuietTimeMaster = HartDefs.Communication.GetLinkQuietTime(this.serialPort.BaudRate, this.masterType);
            int linkQuietTimePrimary = HartDefs.Communication.GetLinkQuietTime(this.serialPort.BaudRate, MasterType.Primary);
            int grantLinkTime = HartDefs.Communication.GetLinkGrantTime(this.serialPort.BaudRate);
            int holdDeviceTime = HartDefs.Communication.GetHoldTime(this.serialPort.BaudRate);
            HartDefs.Communication.GetSlaveTimeout(this.serialPort.BaudRate);

            Transaction transaction = null;

            // Flushes stale input and listens for one quiet period; bytes arriving in that window
            // mean another talker is active, which is only traced.
            this.serialPort.DiscardInBuffer();
            Thread.Sleep(linkQuietTimeMaster);

            if (this.serialPort.BytesToRead > 0)
            {
                System.Diagnostics.Trace.WriteLine("Communication encountered on HART line. Master is currently not able to deal with a second master or burst devices!");
                this.serialPort.DiscardInBuffer();
            }

            var receiveBuffer = new HartReceiveBuffer();

            while (!stopThread)
            {
                int sleepTimeout = 0;
                // A new transaction is taken only when the previous one has been finalized.
                if (transaction == null)
                {
                    transaction = DequeueTransaction();
                    if (transaction == null)
                    {
                        // Idle wait when the queue is empty: the hold time plus two master quiet
                        // periods.
                        sleepTimeout = holdDeviceTime + (2 * linkQuietTimeMaster);
                    }
                }

                if (transaction != null)
                {
                    // The frame is rebuilt on every attempt from the current DefaultPreambleCount.
                    byte[] request = transaction.Request.GetRawFrame(this.defaultPreambleCount, PhysicalLayerType.Asynchronous, this.masterType);

                    // Leftover input is discarded so it cannot be taken for this request's answer.
                    if (this.serialPort.BytesToRead > 0)
                    {
                        this.serialPort.DiscardInBuffer();
                    }

                    this.serialPort.Write(request, 0, request.Length);

                    // The device gets twice the primary master's quiet time to start answering;
                    // the port is polled every millisecond.
                    var breakTime = DateTime.Now + TimeSpan.FromMilliseconds(linkQuietTimePrimary * 2);

                    if (this.loggingCallback != null)
                    {
                        loggingCallback(transaction.Request);
                    }

                    int numBytes;
                    do
                    {
                        Thread.Sleep(1);
                        numBytes = this.serialPort.BytesToRead;
                    } while (numBytes == 0 && DateTime.Now < breakTime);

                    if (numBytes > 0)
                    {
                        receiveBuffer.Reset();
                        // Once the first byte arrives, reading continues until the frame is
                        // complete or no byte has come for one master quiet period; each received
                        // chunk pushes that deadline out again.
                        breakTime = DateTime.Now + TimeSpan.FromMilliseconds(linkQuietTimeMaster);

                        // readout the response
                        do
                        {
                            Thread.Sleep(1);
                            numBytes = this.serialPort.BytesToRead;
                            if (numBytes > 0)
                            {
                                byte[] receiveBytes = new byte[numBytes];
                                this.serialPort.Read(receiveBytes, 0, numBytes);
                                receiveBuffer.Append(receiveBytes);

                                breakTime = DateTime.Now + TimeSpan.FromMilliseconds(linkQuietTimeMaster);
                            }
                        } while (!receiveBuffer.IsComplete && (numBytes > 0 || DateTime.Now < breakTime));

                        // An incomplete buffer sets no sleep, and the attempt counts as failed
                        // below.
                        if (receiveBuffer.IsComplete)
                        {
                            HartFrame frame;
                            if (HartFrame.TryParse(receiveBuffer.Data, out frame))
                            {
                                // Any frame that is not an ACK from the addressed device to this
                                // master means a foreign talker, and the try counts as failed.
                                if (frame.frameType != FrameType.ACK || frame.masterType != this.masterType ||
                                    frame.fieldDeviceInBurstMode || !frame.address.Equals(transaction.Request.Address))
                                {
                                    System.Diagnostics.Trace.WriteLine("Communication encountered on HART line. Master is currently not able to deal with a second master or burst devices!");
                                }
                                else if (frame.communicationError == CommunicationError.None || transaction.Retries == 0)
                                {
                                    if (this.loggingCallback != null)
                                    {
                                        loggingCallback(frame);
                                    }
                                    // Accepted when the device reported no communication error, or
                                    // when no retries are left, in which case the frame with the
                                    // error becomes the result. If the parsed frame is not a
                                    // HartResponse, the as cast passes null.
                                    FinalizeTransaction(transaction, frame as HartResponse);
                                    transaction = null;
                                }
                                // After any parsed frame, the loop waits the link grant time
                                // before the next attempt or transaction.
                                sleepTimeout = grantLinkTime;
                            }
                            else
                            {
                                // A complete but unparsable buffer waits one master quiet time and
                                // counts as a failed attempt.
                                sleepTimeout = linkQuietTimeMaster;
                            }
                        }
                    }
                    else if (this.masterType == MasterType.Secondary)
                    {
                        // A secondary master that got no answer additionally waits the difference
                        // between its own quiet time and the primary's.
                        sleepTimeout = linkQuietTimeMaster - linkQuietTimePrimary;
                    }

                    // Any path that did not finalize consumes one retry: no answer, a foreign
                    // frame, a bad parse, or a communication error with retries left. With none
                    // left, an empty response ends the transaction. Example with Retries 2:
                    // failures one and two drop it to 0, and the third failure produces the empty
                    // response.
                    if (transaction != null)
                    {
                        if (transaction.Retries > 0)
                            transaction.Retries--;
                        else
                        {
                            var response = HartResponse.CreateEmptyResponse();
                            if (this.loggingCallback != null)
                            {
                                loggingCallback(response);
                            }
                            FinalizeTransaction(transaction, response);
                            transaction = null;
                        }
                    }
                }

                if (sleepTimeout > 0)
                    Thread.Sleep(sleepTimeout);
            }
        }


        /// <summary>
        /// Same as Close.
        /// </summary>
        public void Dispose()
        {
            Close();
        }
    }
}
