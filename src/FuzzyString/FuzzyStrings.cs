/*
 * Declares a comparison tolerance scale, from Strong through Weak plus Manual, and an option list
 * naming string distance and similarity measures along with a CaseSensitive flag.
 */
namespace FuzzyString{
    public enum FuzzyStringComparisonTolerance{
        Strong,
        Normal,
        Weak,
        Manual
    }

    public enum FuzzyStringComparisonOptions{
        UseHammingDistance,
        UseJaccardDistance,
        UseJaroDistance,
        UseJaroWinklerDistance,
        UseLevenshteinDistance,
        UseLongestCommonSubsequence,
        UseLongestCommonSubstring,
        UseNormalizedLevenshteinDistance,
        UseOverlapCoefficient,
        UseRatcliffObershelpSimilarity,
        UseSorensenDiceDistance,
        UseTanimotoCoefficient,
        CaseSensitive
    }
}
