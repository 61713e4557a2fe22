using System.Collections.Generic;
using System.Linq;

namespace MinPhase.FileIO
{
    /// <summary>
    /// The frequency list of an export.
    /// </summary>
    class BaseData
    {
        public List<double> frequencies;
    }

    /// <summary>
    /// WinPCD's frequency list: 1000 log-spaced points from 10 Hz to 40 kHz.
    /// </summary>
    class WinPCD : BaseData
    {
        public WinPCD()
        {
            frequencies = FrequencyRange.SetFullRange(1000, 10, 40000).ToList();
        }
    }

    /// <summary>
    /// SoundEasy's frequency list: 1000 log-spaced points from 5 Hz to 40 kHz.
    /// </summary>
    class SoundEasy : BaseData
    {
        public SoundEasy()
        {
            frequencies = FrequencyRange.SetFullRange(1000, 5, 40000).ToList();
        }
    }
}
