/*
 * Chooses whether a rational approximation counts decimal places or significant figures.
 */
namespace Mathematics.RationalNumbers
{
    public enum EApproxmationType
    {
        DecimalPlaces, SignificantFigures
    };
}
