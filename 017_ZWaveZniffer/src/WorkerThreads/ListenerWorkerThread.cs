/*
 * Passes captured frames from producer threads to one consumer loop through two swapped queues.
 * Add enqueues into the adding queue under a shared lock and signals a new-frame event. Action
 * waits for that signal and for the pause gate, swaps the queues when the processing one is empty,
 * then hands the processing queue to the callback outside the lock. Pause closes the gate and
 * drops pending frames. Resume must be called before Action processes anything, since the gate
 * starts unset.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using ZWave;
using System.Collections;

namespace ZWaveZniffer.WorkerThreads
{
    public class ListenerWorkerThread
    {
        static object locker = new object();

        static System.Collections.Generic.Queue<ZWave.ZnifferApplication.Data.DataFrame> FramesQueueProcessing = new Queue<ZWave.ZnifferApplication.Data.DataFrame>();

        static System.Collections.Generic.Queue<ZWave.ZnifferApplication.Data.DataFrame> FramesQueueAdding = new Queue<ZWave.ZnifferApplication.Data.DataFrame>();

        static System.Collections.Generic.Queue<ZWave.ZnifferApplication.Data.DataFrame> FramesQueueTemp;

        static System.Threading.ManualResetEvent QueueNewAddedResetEvent = new ManualResetEvent(false);
        static System.Threading.ManualResetEvent QueueLockedResetEvent = new ManualResetEvent(false);

        public static void Action(Action<System.Collections.Generic.Queue<ZWave.ZnifferApplication.Data.DataFrame>> frameReceivedCallback)
        {
            while (true)
            {
                QueueNewAddedResetEvent.WaitOne();
                // Resetting right after waking means any Add made during processing sets the event
                // again and triggers another pass.
                QueueNewAddedResetEvent.Reset();
                QueueLockedResetEvent.WaitOne(); // normaly its set.

                lock (locker)
                {
                    // The swap happens only once the previous batch is fully drained; otherwise
                    // the leftovers are handled first while new frames keep accumulating.
                    if (FramesQueueProcessing.Count == 0)
                    {
                        FramesQueueTemp = FramesQueueProcessing;
                        FramesQueueProcessing = FramesQueueAdding;
                        FramesQueueAdding = FramesQueueTemp;
                    }
                }
                
                if (frameReceivedCallback != null)
                {
                    // The callback must dequeue from the queue, since this loop repeats until the
                    // queue is empty.
                    while (FramesQueueProcessing.Count > 0)
                    {
                        frameReceivedCallback(FramesQueueProcessing);
                    }
                }
                
                // The pause lets frames accumulate, so each wake-up handles a batch.
                Thread.Sleep(50);
            }
        }

        public static void Add(ZWave.ZnifferApplication.Data.DataFrame dItem)
        {
            lock (locker)
            {
                if (FramesQueueAdding.Count > 10000)
                {
                    System.Threading.Thread.Sleep(1);
                }

                FramesQueueAdding.Enqueue(dItem);
            }
            QueueNewAddedResetEvent.Set();
        }

        public static void Reset()
        {
            lock (locker)
            {
                FramesQueueAdding.Clear();
            }
        }

        public static void Pause()
        {
            QueueLockedResetEvent.Reset();
            lock (locker)
            {
                FramesQueueAdding.Clear();
            }
        }

        public static void Resume()
        {
            QueueLockedResetEvent.Set();
        }
    }
}
