/*
 * Measures elapsed wall-clock time: Start and End each record DateTime.Now, and TimeSpan returns
 * their difference, so call both first.
 */
using System;

namespace spread_love
{
    public class Timer
    {
        DateTime _startTime;
        DateTime _endTime;

        public Timer()
        {
            
        }

        public void Start()
        {
            _startTime = DateTime.Now;
        }

        public void End()
        {
            
            _endTime = DateTime.Now;
            
        }

        public TimeSpan TimeSpan()
        {
            return _endTime - _startTime;
        }

    }
}
