using System.Collections;

/// <summary>
/// Arguments of GameParam.HasUnitEnumerable: the units searched and the name looked for.
/// </summary>
[System.Serializable]
public class HasUnitArgs
{
	public IEnumerable Units;
	public string Name;
}
