/*
 * Progress sink that ignores progress reports; setting the public Cancelled field makes
 * IProgress.Cancelled report cancellation to whoever polls it.
 */
using APIConnectorInterfaces.Interfaces;

namespace APIConnectorInterfaces.Implementations
{
    public class DummyProgress : IProgress
    {
        public bool Cancelled;

        void IProgress.Set(int max, int current, string msg) { }
        void IProgress.Finish()
        {
        }

        bool IProgress.Cancelled
        {
            get { return Cancelled; }
        }
    }
}
