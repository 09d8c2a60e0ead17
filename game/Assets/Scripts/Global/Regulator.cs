/*
 * Counts calls and reports ready once every updateInterval calls; reset primes the counter so the
 * very next call is ready.
 */
namespace Assets.Scripts.Global {
    public class Regulator {
        private readonly int _updateInterval;
        private int actual;

        public Regulator(int updateInterval) {
            _updateInterval = updateInterval;
            reset();
        }

        public bool IsReady() {
            // Interval 5: the first call returns true, calls two to five false and the sixth true
            // again; an interval of 1 or less is ready on every call.
            actual++;
            if (actual >= _updateInterval) {
                actual = 0;
                return true;
            }
            return false;
        }

        public void reset() {
            actual = _updateInterval;
        }
    }
}
