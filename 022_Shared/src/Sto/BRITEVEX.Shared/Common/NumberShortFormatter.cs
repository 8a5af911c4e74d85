/*
 * Shortens numbers with K, M, B or T suffixes. It keeps up to the configured number of fraction
 * digits and drops trailing zeros.
 */
using System;

namespace BRITEVEX.Shared.Common {

public class NumberShortFormatter {
    private static readonly ScaleModel[] ScalesArray = {
        new ScaleModel(1000, "K"),
        new ScaleModel(1000000, "M"),
        new ScaleModel(1000000000, "B"),
        new ScaleModel(1000000000000, "T")
    };
    private int _fractionDigits;

    public NumberShortFormatter WithFraction(int fractionDigits) {
        _fractionDigits = fractionDigits;
        return this;
    }

    /// <summary>
    /// Example with WithFraction(2): 1,234,567 picks scale M, integer part 1 and fraction 23,
    /// giving "1.23M", and 1,500,000 gives "1.5M". Values below 1000, negatives included, return
    /// plain ToString().
    /// </summary>
    public string ToShortFormat(double value) {
        var scalePair = GetScale(value);
        if (scalePair == null) {
            return value.ToString();
        }
        var integerPart = (int)(value / scalePair.Scale);
        var fractionPart = GetFractionalPart(scalePair.Scale, value);
        return integerPart + (fractionPart != string.Empty ? "." + fractionPart : string.Empty) + scalePair.Suffix;
    }

    private string GetFractionalPart(double scale, double value) {
        // Takes the remainder below the scale and counts it in units of scale / 10^digits,
        // truncating, so 50,000 of a million at 2 digits is 5. With the default of 0 digits this
        // is always 0, so no fraction appears.
        var x = (int)((value % scale) / (scale / Math.Pow(10, _fractionDigits)));
        if (x == 0) {
            return string.Empty;
        }
        var resultString = AddZeroToPrefix(_fractionDigits, x);
        resultString = RemovePostfixZero(resultString);
        return resultString;
    }

    /// <summary>
    /// Left-pads with zeros up to the digit count, so 5 at 2 digits becomes "05" and "1.05M" keeps
    /// its place value.
    /// </summary>
    public static string AddZeroToPrefix(int fraction, int value) {
        var result = value.ToString();
        var addZeroCount = (fraction - result.Length);
        for (var i = 0; i < addZeroCount; ++i) {
            result = "0" + result;
        }
        return result;
    }

    private string RemovePostfixZero(string resultString) {
        for (var i = resultString.Length; i >= 0; i--) {
            var last = resultString.Length - 1;
            if (resultString[last].Equals('0')) {
                resultString = resultString.Remove(last);
            }
        }
        return resultString;
    }

    /// <summary>
    /// Picks the largest scale that is not above the value.
    /// </summary>
    private ScaleModel GetScale(double value) {
        ScaleModel resultScalePair = null;
        foreach (var scalePair in ScalesArray) {
            if (scalePair.Scale > value) {
                continue;
            }
            if (resultScalePair == null || scalePair.Scale > resultScalePair.Scale) {
                resultScalePair = scalePair;
            }
        }
        return resultScalePair;
    }

    private class ScaleModel {
        public readonly double Scale;
        public readonly string Suffix;

        public ScaleModel(double scale, string suffix) {
            this.Scale = scale;
            this.Suffix = suffix;
        }
    }
}
}
