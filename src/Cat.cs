using System;

/// <summary>
/// One cat's data, held by its CatModel.
/// </summary>
[Serializable]
public class Cat
{
    public CAT_LEGENDARY legendary = CAT_LEGENDARY.NONE;

    /// <summary>
    /// True for a named legendary kind; NONE, COUNT and INVALID are not kinds.
    /// </summary>
    public bool IsLegendary
    {
        get { return legendary != CAT_LEGENDARY.NONE && legendary != CAT_LEGENDARY.COUNT && legendary != CAT_LEGENDARY.INVALID; }
    }
}
