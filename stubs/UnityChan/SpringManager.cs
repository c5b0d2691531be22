// Stand-in for the UnityChan spring-bone plugin: SpringManager, which swings hair and braids.
// Renderer-side and plain: it moves nothing, it only counts refreshes.
using UnityEngine;

namespace UnityChan
{
    public class SpringManager : MonoBehaviour
    {
        /// <summary>Stand-in only, for tests: how many times UpdateParameters was called.</summary>
        public int updateCount;

        public void UpdateParameters()
        {
            updateCount++;
        }
    }
}
