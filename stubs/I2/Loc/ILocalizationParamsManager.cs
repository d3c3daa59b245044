// Stand-in for the I2 Localization parameter source (I2.Loc): gives the value of a {[NAME]} parameter, or null when it does not know it.
namespace I2.Loc
{
    public interface ILocalizationParamsManager
    {
        string GetParameterValue(string Param);
    }
}
