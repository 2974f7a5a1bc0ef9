using System;
using System.Configuration;
using TAClientCommon;

/// <summary>Features that a product variant switches on or off, each an appSettings key of the same name.</summary>
public enum ProductVariantKeys
{
    EnableLanguageSelection,
}

public static class clsGeneral
{
    public static bool getProductVariantValue(ProductVariantKeys key)
    {
        return clsCheckDBNull.ToBool(ConfigurationManager.AppSettings[key.ToString()]);
    }
}
