/*
 * Converts decibels to an absolute level and back, as 20·log10 against a fixed reference of 1e-12.
 * Input at or below zero returns 0.
 */
using System;

namespace MinPhase.Acoustics
{
    static class Acoustic
    {
        public static double ConvertDBToAbsolute(double db)
        {
            if (db <= 0) return 0;
            double Pabs;
            double Pref = 1e-12;

            // Example: 20 dB gives 1e-12 × 10 = 1e-11.
            Pabs = Pref * Math.Pow(10, db / 20);
            return Pabs;

        }
        public static double ConvertAbsoluteToDB(double abs)
        {
            if (abs <= 0) return 0;
            double DBspl = 0;
            double Pref = 1e-12;

            DBspl = 20 * Math.Log10(abs / Pref);
            return DBspl;
        }
    }
}
