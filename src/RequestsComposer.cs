using System;
using System.Collections.Generic;
using System.Windows.Threading;

namespace VkApi

{
    /// <summary>
    /// Runs queued calls one per timer tick, so consecutive API calls are spaced by the interval.
    /// </summary>
    public class RequestsComposer
    {
        private List<Func<long>> func_list;
        private int current_func;

        private DispatcherTimer timer;

        /// <summary>
        /// This sets how much wait time is required between api method calls
        /// </summary>
        private int interval = 450;

        /// <summary>
        /// Create new request composer
        /// </summary>
        public RequestsComposer(int calls_interval)
        {
            // Given in milliseconds. It replaces the 450 ms default.
            interval = calls_interval;
        }

        /// <summary>
        /// Compose the api request
        /// </summary>
        public void Compose(List<Func<long>> list)
        {
            // Replaces the queue and restarts from the first entry. The list itself is kept, so
            // later changes to it affect the run.
            func_list = list;
            current_func = 0;
        }

        /// <summary>
        /// Perform (executin) all the api methods inside of the List, that u passed in Compose method parameter
        /// </summary>
        public void Perform()
        {
            if (func_list != null)
            {
                // Covers only the timer setup. Exceptions thrown by queued calls inside ticks are
                // not caught here.
                try
                    {
                        if (func_list.Count != 0)
                        {
                            // Each Perform call creates a new timer, and an earlier timer is
                            // stopped first, so only one runs.
                            if (timer != null) timer.Stop();
                            timer = new DispatcherTimer();
                            timer.Interval = TimeSpan.FromMilliseconds(interval);
                            // The first call runs only after one interval. For example, three
                            // calls at 450 ms run at 450, 900 and 1350 ms, and the timer stops at
                            // 1800 ms.
                            timer.Tick += (s, e) =>
                            {
                                if (func_list.Count == current_func)
                                {
                                    timer.Stop();
                                }
                                else
                                {
                                    func_list[current_func++]();
                                }
                            };
                            timer.Start();
                        }
                    }
                catch (Exception ex)
                    {
                        Trace.WriteLine(ex.Message);
                    }    
            }
             
        }

        private void FuncExecution()
        {
            func_list[current_func]();
            current_func++;
        }
    }
}
