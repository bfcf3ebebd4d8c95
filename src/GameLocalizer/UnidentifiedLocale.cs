/*
 * Keeps a locale's language and country as raw strings parsed from a dash-joined code such as
 * "en-US", and writes a Locale back in the same dash-joined form for FromStringSerialization to
 * read.
 */
namespace GameLocalizer
{
    public struct UnidentifiedLocale
    {
        public readonly string language;
        public readonly string country;

        public UnidentifiedLocale(string code)
        {
            // Splits on dashes: "en-US" gives en and US, "en" gives en for both fields, and any
            // parts after the second are dropped.
            string[] cSplit = code.Split('-');
            language = cSplit[0];
            if (cSplit.Length > 1)
                country = cSplit[1];
            else
                country = cSplit[0];
        }

        public static readonly UnidentifiedLocale unknown = new UnidentifiedLocale("unknown-unknown");

        public override string ToString()
        {
            return string.Format("[UnidentifiedLocale] {0},{1}", language, country);
        }

        public static string ToStringSerialization(Locale l)
        {
            return string.Format("{0}-{1}", l.language, l.country);
        }

        public static UnidentifiedLocale FromStringSerialization(string s)
        {
            return new UnidentifiedLocale(s);
        }
    }
}
