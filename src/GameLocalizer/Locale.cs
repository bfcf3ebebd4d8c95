/*
 * An immutable pair of a Language and a Country; both fields are readonly and set only by the
 * constructor.
 */
namespace GameLocalizer
{
    public struct Locale
    {
        public readonly Language language;
        public readonly Country country;

        public Locale(Language language, Country country)
        {
            this.language = language;
            this.country = country;
        }
    }
}
