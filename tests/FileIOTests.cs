/*
 * Tests reading, interpolation, slope extension and preset export against small files written to a
 * temporary folder. xUnit builds a new instance for each test, so the constructor and Dispose give
 * every test its own folder and delete it afterwards. Calls that open message boxes or save
 * dialogs go through Dialogs.Run, which answers each dialog and counts how often each step
 * matched.
 */
using System;
using System.IO;
using System.Linq;
using MinPhase.FileIO;
using MinPhase.Types;
using Xunit;

namespace MinPhase.Tests
{
    public class FileIOTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so each instance's folder name is
        /// unique.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "MinPhaseTests" + Guid.NewGuid().ToString("N"));

        public FileIOTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // The recursive delete also removes every file the test wrote.
            Directory.Delete(folder, true);
        }

        string Write(string name, params string[] lines)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllLines(path, lines);
            return path;
        }

        static int Grid(double frequency)
        {
            // Gives -1 for any value not stored exactly in the grid, so only decade boundaries
            // such as 10, 100 and 1000 are passed here; 950 Hz below uses FindClosestIndex
            // instead.
            return Array.IndexOf(FrequencyRange.DynamicFreqs, frequency);
        }

        [Fact]
        public void ReadTakesEachSeparatorAndReportsAndSkipsBadLines()
        {
            // The expected keys show that the comma, space and tab lines are kept, while the
            // semicolon line and the two-field line are not, and exactly two message boxes are
            // expected.
            string path = Write("mixed.frd", "* woofer", "100,90,10", "100.01,70,0", "200 91 20", "300\t92\t30", "400;93;40", "500,94");
            var driver = new Driver();
            Dialogs.Step messages = Dialogs.MessageBox("OK");
            bool read = false;

            Dialogs.Run(() => read = driver.Read(path), messages);

            Assert.True(read);
            Assert.Equal(2, messages.Count);
            // 100.01 Hz falls on the same grid point as 100 Hz and is dropped.
            Assert.Equal(new[] { 100.0, 200, 300 }, driver.transferFunction_DD.Keys);
            // Magnitude stays in dB; the phase of 30 degrees is held in radians, about 0.5236.
            Assert.Equal(new[] { 92, 30 * Math.PI / 180 }, driver.transferFunction_DD[300]);
            // The leading comment line is expected back in the status tuple.
            Assert.Equal("* woofer", CvsExtension.Status.Item2);
        }

        [Fact]
        public void ReadRefusesFileWithoutDataLineAfterGoodFile()
        {
            var driver = new Driver();
            Assert.True(driver.Read(Write("good.frd", "100,90,0", "200,91,0")));

            // A driver that has already read a good file still returns false for a file with no
            // data line.
            Assert.False(driver.Read(Write("empty.frd", "* only a comment")));
        }

        [Fact]
        public void ImportFromCsvReadsCompleteFile()
        {
            DoubleDictionary data;
            // Unlike Read, the import keeps 100.01 Hz as its own key, so no grid deduplication
            // happens at this stage.
            Tuple<bool, string> result = CvsExtension.ImportFromCsv(Write("all.frd", "100,90,0", "100.01,91,0", "200,92,90"), out data);

            Assert.True(result.Item1);
            Assert.Equal(new[] { 100, 100.01, 200 }, data.Keys);
        }

        [Fact]
        public void InterpolateTakesSampleAtExactMeasuredFrequency()
        {
            // Each result row is one grid point, holding frequency, magnitude and phase in columns
            // 0, 1 and 2.
            double[,] result = Interpolate.Execute(new double[] { 900, 1000, 1100 }, new double[] { 80, 90, 100 }, new[] { 0, 0.1, 0.2 }, FrequencyRange.DynamicFreqs);

            Assert.Equal(90, result[Grid(1000), 1]);
            Assert.Equal(0.1, result[Grid(1000), 2]);
            // Between samples the value is linear in frequency; outside them it stays zero.
            int k = Utils.FindClosestIndex(950, FrequencyRange.DynamicFreqs);
            // The line rises 10 dB per 100 Hz, so at the grid point nearest 950 Hz the value is
            // about 85 dB. The 9-decimal tolerance allows for that point not being exactly 950.
            Assert.Equal(80 + (FrequencyRange.DynamicFreqs[k] - 900) / 10, result[k, 1], 9);
            Assert.Equal(0, result[Grid(100), 1]);
            Assert.Equal(0, result[Grid(10000), 1]);

            // Measured on the grid itself, every row is copied, the last one too.
            double[] grid = FrequencyRange.DynamicFreqs;
            // Magnitudes of 2f and phases of f/2 make each column easy to check; at the last grid
            // point, 100 kHz, the row must read 100000, 200000 and 50000.
            result = Interpolate.Execute(grid, grid.Select(f => 2 * f).ToArray(), grid.Select(f => f / 2).ToArray(), grid);
            Assert.Equal(new[] { 100000.0, 200000, 50000 }, new[] { result[grid.Length - 1, 0], result[grid.Length - 1, 1], result[grid.Length - 1, 2] });
        }

        [Fact]
        public void MissingMagnitudesFollowSlopesFromMeasuredEnds()
        {
            // The same call order that Form1.OpenFile uses, stopping before the conversion to
            // nepers.
            var driver = new Driver();
            driver.Read(Write("band.frd", "100,80,0", "500,90,0", "1000,85,0"));
            driver.Interpolate();
            driver.NormalizeToZeroSPL();
            driver.AddMissingMagnitudes();

            double top = driver.extendedMagnitudes[Grid(1000)];
            // Normalising subtracts the stored maximum, so the top measured point keeps its
            // distance from that maximum.
            Assert.Equal(85 - driver.maxMagnitude, top, 9);
            Assert.Equal(1000, driver.FcLP);
            // A decade is log2(10) octaves: 12 dB an octave below, -30 dB an octave above.
            double octaves = Math.Log(10, 2);
            int first = driver.firstMagnitudeIndex;
            // 2400 grid points make one decade, so first - 2400 lies one decade lower: 12 × 3.32
            // is about 39.9 dB below.
            Assert.Equal(driver.extendedMagnitudes[first] - 12 * octaves, driver.extendedMagnitudes[first - 2400], 9);
            // At 10 kHz, one decade above FcLP, the level is about 99.7 dB below the top point.
            Assert.Equal(top - 30 * octaves, driver.extendedMagnitudes[Grid(10000)], 9);
        }

        [Fact]
        public void ExportPresetWritesItsFrequencyList()
        {
            int n = FrequencyRange.DynamicFreqs.Length;
            // Builds a driver without reading a file. Magnitudes fall 0.001 dB per grid index, and
            // every phase is π/4.
            var driver = new Driver
            {
                maxMagnitude = 90,
                extendedMagnitudes = Enumerable.Range(0, n).Select(i => -i / 1000.0).ToArray(),
                calculatedMinimumPhases = Enumerable.Repeat(Math.PI / 4, n).ToArray(),
            };
            string path = Path.Combine(folder, "winpcd.frd");
            Dialogs.Step save = Dialogs.SaveAs(path, "Text Files (.FRD)");

            // A text that names no preset exports nothing.
            Dialogs.Run(() => new Export().Execute("Unknown", driver));
            Dialogs.Run(() => new Export().Execute(ExportType.GetString(ExportType.Name.WinPCD), driver), save);

            string[] lines = File.ReadAllLines(path);
            Assert.Equal(1001, lines.Length);
            // Grid(10) is 2400, so the first row reads 90 - 2.4 = 87.600000, with π/4 written as
            // 45.000000. The maximum is added back, phase is given in degrees, and fields are
            // space-separated with six decimals.
            Assert.Equal("10.000000 " + (90 - Grid(10) / 1000.0).ToString("F6") + " 45.000000", lines[1]);
            // The last of the 1000 preset frequencies is 40 kHz.
            Assert.StartsWith("40000", lines[1000]);
        }
    }
}
