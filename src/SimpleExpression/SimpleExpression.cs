/*
 * Evaluates fully parenthesised prefix expressions to decimals. Calculator.Evaluate tokenises the
 * string with Scanner, then Parser consumes the token queue recursively. Each group begins with an
 * operator or an identifier: operator groups take exactly two operands, and identifier groups call
 * a method registered through AddMethod by reflection. Example: "(+ 1 (* 2 3))" scans to LP Add 1
 * LP Mul 2 3 RP RP; the inner group gives 6, and the outer one gives 7.
 */
namespace SimpleExpression {
	/// <summary>
	/// Mutable pair that Calculator uses to hold a target object together with its MethodInfo.
	/// </summary>
	[System.Serializable]
	public class Tuple<A, B> {
		protected A first;
		protected B second;

		public Tuple(A a, B b) {
			first = a;
			second = b;
		}

		public A First {
			get { return first; }
			set { first = value; }
		}

		public B Second {
			get { return second; }
			set { second = value; }
		}
	}

	[System.Serializable]
	public class Token {
		[System.Serializable]
		public enum Type {
			LP,
			RP,
			Add,
			Sub,
			Mul,
			Div,
			Identifier,
			Number,
			Max
		}

		private Type _type;
		private string _text;
		private decimal _number;

		public Token(Type t, string txt) {
			_type = t;
			_text = txt;
			_number = 0;
		}

		/// <summary>
		/// The text is the decimal's ToString, which is what the parser's error messages print for
		/// numbers.
		/// </summary>
		public Token(Type t, decimal num) {
			_type = t;
			_number = num;
			_text = num.ToString();
		}

		public Type type {
			get { return _type; }
		}

		public string text {
			get { return _text; }
		}

		public decimal number {
			get { return _number; }
		}
	}

	[System.Serializable]
	public class Calculator {
		protected System.Collections.Generic.Dictionary<string, Boo.Lang.ICallable> _functions;
		protected System.Collections.Generic.Dictionary<string, Tuple<object, System.Reflection.MethodInfo>> _methods;

		public Calculator() {
			_functions = new System.Collections.Generic.Dictionary<string, Boo.Lang.ICallable>();
			_methods = new System.Collections.Generic.Dictionary<string, Tuple<object, System.Reflection.MethodInfo>>();
		}

		/// <summary>
		/// Registrations are keyed by name, so reusing a name replaces the earlier entry.
		/// </summary>
		public void AddMethod(string name, object obj, System.Reflection.MethodInfo method) {
			_methods[name] = new Tuple<object, System.Reflection.MethodInfo>(obj, method);
		}

		public decimal Evaluate(string expr) {
			Scanner scanner = new Scanner(expr);
			Parser parser = new Parser(this);
			return parser.Parse(scanner);
		}

		/// <summary>
		/// args is the whole group, with the identifier at index 0, so arguments start at index 1.
		/// Identifiers pass as strings and numbers as decimals, while any other token type leaves a
		/// null slot. The result must unbox to decimal, and an unregistered name yields 0.
		/// </summary>
		public decimal InvokeMethod(string name, System.Collections.Generic.List<Token> args) {
			if (_methods.ContainsKey(name)) {
				object[] method_args = new object[args.Count - 1];
				for (int i = 1; i < args.Count; i++) {
					if (args[i].type == Token.Type.Identifier) {
						method_args[i - 1] = args[i].text;
					} else if (args[i].type == Token.Type.Number) {
						method_args[i - 1] = args[i].number;
					}
				}
				return Boo.Lang.Runtime.RuntimeServices.UnboxDecimal(_methods[name].Second.Invoke(_methods[name].First, method_args));
			} else {
				return 0;
			}
		}
	}

	/// <summary>
	/// Tokenises the whole string in the constructor into a queue that GetToken consumes from the
	/// front. UngetToken pushes a token back so the parser can read it again, and GetToken returns
	/// null once the queue is empty.
	/// </summary>
	[System.Serializable]
	internal class Scanner {
		[System.Serializable]
		public enum Mode {
			NORMAL,
			IDENT,
			NUMBER
		}

		protected string _str;
		protected System.Collections.Generic.List<Token> _tokens;
		private readonly Token.Type[] tokenType;

		public Scanner(string str) {
			_tokens = new System.Collections.Generic.List<Token>();
			tokenType = new Token.Type[] { Token.Type.LP, Token.Type.RP, Token.Type.Add, Token.Type.Sub, Token.Type.Mul, Token.Type.Div };
			_str = str.Clone() as string;
			scan();
		}

		public Token GetToken() {
			if (_tokens.Count > 0) {
				Token t = _tokens[0];
				_tokens.RemoveAt(0);
				return t;
			} else {
				return null;
			}
		}

		public void UngetToken(Token t) {
			_tokens.Insert(0, t);
		}

		public void Dump() {
		}

		/// <summary>
		/// Works as a state machine. NORMAL skips tabs, spaces and unrecognised characters. IDENT
		/// and NUMBER accumulate characters until one does not fit, then emit a token and switch
		/// back to NORMAL without advancing i, so that character is examined again in NORMAL.
		/// </summary>
		private void scan() {
			int i = 0;
			Mode mode = Mode.NORMAL;
			string buf = string.Empty;
			bool isFloat = false;
			while (i < _str.Length) {
				char c = _str[i];
				if (mode == Mode.NORMAL) {
					if (c == '\t' || c == ' ') {
						i += 1;
						continue;
					}
					int index;
					// A '+' or '-' followed directly by a digit starts a signed number, so
					// operators need a following space: "(- 5 2)" subtracts, while in "(-5 2)" -5
					// is read as a number.
					if ((index = "+-".IndexOf(c)) >= 0 && char.IsNumber(_str[i + 1])) {
						buf = c.ToString();
						mode = Mode.NUMBER;
						isFloat = false;
						i += 1;
					} else if ((index = "()+-*/".IndexOf(c)) >= 0) {
						_tokens.Add(new Token(tokenType[index], c.ToString()));
						i += 1;
					} else if (char.IsLetter(c)) {
						buf = c.ToString();
						mode = Mode.IDENT;
						i += 1;
					} else if (char.IsNumber(c)) {
						buf = c.ToString();
						mode = Mode.NUMBER;
						isFloat = false;
						i += 1;
					} else {
						i += 1;
						continue;
					}
				} else if (mode == Mode.IDENT) {
					if (char.IsLetter(c) || char.IsNumber(c) || c == '_') {
						buf += c;
						i += 1;
					} else {
						_tokens.Add(new Token(Token.Type.Identifier, buf.Clone() as string));
						mode = Mode.NORMAL;
					}
				} else if (mode == Mode.NUMBER) {
					if (char.IsNumber(c)) {
						buf += c;
						i += 1;
					} else if (!isFloat && c == '.') {
						isFloat = true;
						buf += c;
						i += 1;
					} else {
						// The invariant culture keeps '.' as the decimal point whatever the device
						// locale is.
						_tokens.Add(new Token(Token.Type.Number, decimal.Parse(buf, System.Globalization.CultureInfo.InvariantCulture)));
						mode = Mode.NORMAL;
					}
				}
			}
		}
	}

	[System.Serializable]
	internal class Parser {
		private delegate decimal BinaryHandler(decimal a, decimal b);

		private Calculator _parent;
		private readonly BinaryHandler[] handler;

		public Parser(Calculator parent) {
			// Indexed by Token.Type: slots 2 to 5 hold Add, Sub, Mul and Div, and null slots mark
			// types that are not binary operators.
			handler = new BinaryHandler[] { null, null, handler_add, handler_sub, handler_mul, handler_div, null, null };
			_parent = parent;
		}

		public decimal Parse(Scanner scanner) {
			return eval(scanner);
		}

		private decimal eval(Scanner scanner) {
			Token t = scanner.GetToken();
			if (t.type == Token.Type.LP) {
				System.Collections.Generic.List<Token> tokens = new System.Collections.Generic.List<Token>();
				while (true) {
					t = scanner.GetToken();
					if (t.type == Token.Type.LP) {
						scanner.UngetToken(t);
						scanner.Dump();
						tokens.Add(new Token(Token.Type.Number, eval(scanner)));
					} else if (t.type == Token.Type.RP) {
						BinaryHandler binaryHandler = handler[(int) tokens[0].type];
						if (binaryHandler != null) {
							// Exactly two operands are required, otherwise the group's tokens are
							// thrown in the message. Operands are read through .number, so an
							// identifier operand counts as 0.
							if (tokens.Count != 3) {
								string text = "";
								foreach (Token token in tokens) {
									text += token.text + " ";
								}
								throw new System.Exception("invalid argument " + text);
							}
							return binaryHandler(tokens[1].number, tokens[2].number);
						} else if (tokens[0].type == Token.Type.Identifier) {
							return _parent.InvokeMethod(tokens[0].text, tokens);
						} else {
							string text = "";
							foreach (Token token in tokens) {
								text += token.text + " ";
							}
							UnityEngine.Debug.Log(text);
							return 0;
						}
					} else {
						tokens.Add(t);
					}
				}
			} else {
				// Every expression and every group must begin with '('.
				throw new System.Exception("sytax error");
			}
		}

		private decimal handler_add(decimal a, decimal b) {
			return a + b;
		}

		private decimal handler_sub(decimal a, decimal b) {
			return a - b;
		}

		private decimal handler_mul(decimal a, decimal b) {
			return a * b;
		}

		/// <summary>
		/// Decimal division by zero throws DivideByZeroException.
		/// </summary>
		private decimal handler_div(decimal a, decimal b) {
			return a / b;
		}
	}
}
