/*
 * A Unity component with static, public and protected fields, a read-only property over one field,
 * and a method that prints to the Unity console based on a flag and a field.
 */
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class CodingRuleBoo : MonoBehaviour
{
	[System.NonSerialized]
	public static int publicStaticValue = 0;
	
	[System.NonSerialized]
	protected static int staticValue = 0;

	public int publicValue = 0;

	protected int private_value = 0;

	protected int getter_value = 0;

	protected int setter_value = 0;

	public int getterValue
	{
		get
		{
			return this.getter_value;
		}
	}

	public int set_setterValue(object value)
	{
		return this.setter_value;
	}

	public void PublicMethod()
	{
		// Always passes true, so only the "flag == true" and private_value messages can appear
		// from this path.
		this.private_method(true);
	}

	public void Start()
	{
		
	}

	public void Update()
	{
		
	}

	private void private_method(bool flag)
	{

		// With flag false, "flag == false" is printed twice, once here and once by the next check.
		if (flag) print("flag == true"); else print("flag == false");

		if (!flag) print("flag == false");

		// Exactly one of these two messages prints, depending on whether private_value is zero.
		if (0 == private_value) print("private_value == 0");

		if (0 != private_value) print("private_value != 0");
	}
}
