/// <summary>
/// Localizes a key through I18N.Text. The params overload then replaces each "%i" marker with
/// argument i coerced to string; for example, text "%0 of %1" with (3, 5) becomes "3 of 5".
/// </summary>
[System.Runtime.CompilerServices.CompilerGlobalScopeAttribute]
public sealed class I18NModule {
	private I18NModule() {
	}

	public static string Localize(string s) {
		return I18N.Text(s);
	}

	public static string Localize(string s, params object[] @params) {
		s = Localize(s);
		for (int i = 0; i < @params.Length; i++) {
			string v = (string) Boo.Lang.Runtime.RuntimeServices.Coerce(@params[i], typeof(string));
			s = s.Replace("%" + i, v);
		}
		return s;
	}
}
