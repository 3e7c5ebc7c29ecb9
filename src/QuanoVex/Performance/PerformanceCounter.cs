using System.Diagnostics;

namespace QuanoVex.Performance
{
    /// <summary>
    /// Measures the span between Start and Stop.
    /// </summary>
    public class PerformanceCounter
    {
        private readonly Stopwatch _watch = new Stopwatch();

        public void Start()
        {
            _watch.Restart();
        }

        public void Stop()
        {
            _watch.Stop();
        }

        /// <summary>
        /// Milliseconds of the last Start-Stop span.
        /// </summary>
        public double Duration
        {
            get { return _watch.Elapsed.TotalMilliseconds; }
        }
    }
}
