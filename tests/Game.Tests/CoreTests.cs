/// <summary>
/// Checks SimpleExpression.Calculator on nested prefix expressions with signed decimals and a
/// registered static method, under a comma-decimal culture and on bad input. Also checks that
/// I18NModule.Localize fills %0 and %1 and returns the key when no text is found.
/// </summary>
public class CoreTests
{
	public static decimal Twice(decimal v) { return v * 2; }

	[Fact]
	public void CalculatorEvaluatesNestedSignedDecimalsAndMethods()
	{
		var calc = new SimpleExpression.Calculator();
		// Twice is static, so it is registered with a null target.
		calc.AddMethod("twice", null, typeof(CoreTests).GetMethod("Twice"));
		Assert.Equal(-1.0m, calc.Evaluate("(+ 1.5 -2.5)"));
		Assert.Equal(6.5m, calc.Evaluate("(* (+ 1.5 -0.25) (- 7 +1.8))"));
		Assert.Equal(3.0m, calc.Evaluate("(twice (/ 3 2))"));
		// A device whose locale writes decimals with a comma reads the expression the same.
		var culture = System.Globalization.CultureInfo.CurrentCulture;
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		try { Assert.Equal(-1.0m, calc.Evaluate("(+ 1.5 -2.5)")); }
		finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
	}

	[Fact]
	public void CalculatorErrorPaths()
	{
		var calc = new SimpleExpression.Calculator();
		// A number or an unknown name as the head gives 0; a missing parenthesis or a third
		// argument to + throws.
		Assert.Equal(0m, calc.Evaluate("(1 2)"));
		Assert.Equal(0m, calc.Evaluate("(unknown 2)"));
		Assert.Contains("sytax", Assert.Throws<Exception>(() => calc.Evaluate("+ 1 2")).Message);
		Assert.Contains("invalid argument", Assert.Throws<Exception>(() => calc.Evaluate("(+ 1 2 3)")).Message);
	}

	[Fact]
	public void LocalizeFillsParametersAndFallsBackToTheKey()
	{
		GameEnv.texts = null;
		Assert.Equal("stage_name", I18NModule.Localize("stage_name"));
		var texts = new Hash();
		texts["stage_name"] = "Stage %0 of %1";
		GameEnv.texts = texts;
		Assert.Equal("Stage 3 of 10", I18NModule.Localize("stage_name", "3", "10"));
		Assert.Equal("missing_key", I18NModule.Localize("missing_key"));
		GameEnv.texts = null;
	}
}
