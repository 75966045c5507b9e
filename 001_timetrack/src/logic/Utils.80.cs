namespace time.track.logic
{
    public static partial class Utils
    {
        /// <summary>The 12 digits given followed by their EAN-13 check digit: digits in odd places count once, in even places three times; the check digit brings the sum to a multiple of 10.</summary>
        public static string calculateBarcodeCheckDigit(string digits)
        {
            int sum = 0;
            for (int i = 0; i < digits.Length; i++)
                sum += (digits[i] - '0') * (i % 2 == 0 ? 1 : 3);
            return digits + ((10 - sum % 10) % 10);
        }
    }
}
