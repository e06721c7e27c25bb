// Stands in for Infragistics NetAdvantage (Infragistics.Win.UltraWinCalcManager, Infragistics.Win.CalcEngine): evaluates formulas.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.CalcEngine;

namespace Infragistics.Win.CalcEngine
{
	public class UltraCalcValue
	{
		internal UltraCalcValue(double value)
		{
			IsError = double.IsNaN(value) || double.IsInfinity(value);
			Value = IsError ? (object)"#NUM!" : value;
		}
		internal UltraCalcValue(string error)
		{
			IsError = true;
			Value = error;
		}
		public bool IsError { get; }
		public object Value { get; }
		public override string ToString() { return Convert.ToString(Value, CultureInfo.CurrentCulture); }
	}

	// Reads a formula: numbers, [//name] references, + - * / ^, parentheses and the financial functions.
	internal class FormulaReader
	{
		private readonly string _text;
		private readonly Func<string, double> _reference;
		private int _at;

		private FormulaReader(string text, Func<string, double> reference)
		{
			_text = text;
			_reference = reference;
		}

		internal static double Evaluate(string formula, Func<string, double> reference)
		{
			FormulaReader reader = new FormulaReader(formula, reference);
			double value = reader.Sum();
			reader.Skip();
			if (reader._at < formula.Length) throw new FormatException("Unexpected '" + formula[reader._at] + "'.");
			return value;
		}

		private void Skip() { while (_at < _text.Length && char.IsWhiteSpace(_text[_at])) _at++; }

		private bool Take(char c)
		{
			Skip();
			if (_at >= _text.Length || _text[_at] != c) return false;
			_at++;
			return true;
		}

		private void Expect(char c) { if (!Take(c)) throw new FormatException("'" + c + "' expected."); }

		private double Sum()
		{
			double value = Product();
			while (true)
			{
				if (Take('+')) value += Product();
				else if (Take('-')) value -= Product();
				else return value;
			}
		}

		private double Product()
		{
			double value = Power();
			while (true)
			{
				if (Take('*')) value *= Power();
				else if (Take('/'))
				{
					double divisor = Power();
					if (divisor == 0) throw new DivideByZeroException();
					value /= divisor;
				}
				else return value;
			}
		}

		private double Power()
		{
			double value = Unary();
			return Take('^') ? Math.Pow(value, Power()) : value;
		}

		private double Unary()
		{
			if (Take('-')) return -Unary();
			if (Take('+')) return Unary();
			return Operand();
		}

		private double Operand()
		{
			Skip();
			if (Take('('))
			{
				double value = Sum();
				Expect(')');
				return value;
			}
			if (Take('['))
			{
				int end = _text.IndexOf(']', _at);
				if (end < 0) throw new FormatException("']' expected.");
				string name = _text.Substring(_at, end - _at).Trim().TrimStart('/');
				_at = end + 1;
				return _reference(name);
			}
			int start = _at;
			if (_at < _text.Length && (char.IsDigit(_text[_at]) || _text[_at] == '.'))
			{
				while (_at < _text.Length && (char.IsDigit(_text[_at]) || _text[_at] == '.')) _at++;
				if (_at < _text.Length && (_text[_at] == 'e' || _text[_at] == 'E'))
				{
					_at++;
					if (_at < _text.Length && (_text[_at] == '+' || _text[_at] == '-')) _at++;
					while (_at < _text.Length && char.IsDigit(_text[_at])) _at++;
				}
				return double.Parse(_text.Substring(start, _at - start), NumberStyles.Float, CultureInfo.InvariantCulture);
			}
			while (_at < _text.Length && char.IsLetter(_text[_at])) _at++;
			if (start == _at) throw new FormatException("A value is expected at " + start + ".");
			string function = _text.Substring(start, _at - start).ToLowerInvariant();
			List<double> args = new List<double>();
			Expect('(');
			if (!Take(')'))
			{
				do args.Add(Sum()); while (Take(','));
				Expect(')');
			}
			return Call(function, args);
		}

		// The financial functions as spreadsheets define them: payments at the end of each period unless type is 1.
		private static double Call(string function, List<double> a)
		{
			int count = function == "pmt" || function == "pv" || function == "fv" || function == "nper" ? a.Count : -1;
			// Only PMT, PV, FV and NPER, each with three to five arguments, are known here, and
			// the reader has no comparison or text operators; Infragistics offers a large function
			// library and those operators, which this stub turns into #VALUE!.
			if (count < 3 || count > 5) throw new FormatException("Unknown function or arguments: " + function + ".");
			double rate = a[0], fifth = count > 3 ? a[3] : 0, type = count > 4 ? a[4] : 0;
			double growth = Math.Pow(1 + rate, a[1]);
			switch (function)
			{
				case "pmt": // rate, nper, pv, fv, type
					if (rate == 0) return -(a[2] + fifth) / a[1];
					return -rate * (fifth + a[2] * growth) / ((1 + rate * type) * (growth - 1));
				case "pv": // rate, nper, pmt, fv, type
					if (rate == 0) return -(fifth + a[2] * a[1]);
					return -(fifth + a[2] * (1 + rate * type) * (growth - 1) / rate) / growth;
				case "fv": // rate, nper, pmt, pv, type
					if (rate == 0) return -(fifth + a[2] * a[1]);
					return -(fifth * growth + a[2] * (1 + rate * type) * (growth - 1) / rate);
				default: // nper: rate, pmt, pv, fv, type
					if (rate == 0) return -(a[2] + fifth) / a[1];
					double payment = a[1] * (1 + rate * type);
					return Math.Log((payment - fifth * rate) / (payment + a[2] * rate)) / Math.Log(1 + rate);
			}
		}
	}
}

namespace Infragistics.Win.UltraWinCalcManager
{
	public class NamedReference
	{
		internal NamedReference(string key, string formula)
		{
			Key = key;
			Formula = formula;
		}
		public string Key { get; }
		public string Formula { get; }
	}

	// Names whose formulas other formulas use as [//name]; names are not case sensitive.
	public class NamedReferencesCollection
	{
		private readonly Dictionary<string, NamedReference> _references = new Dictionary<string, NamedReference>(StringComparer.OrdinalIgnoreCase);

		public int Count { get { return _references.Count; } }
		public NamedReference this[string key] { get { return _references[key]; } }
		public NamedReference Add(string key, string formula)
		{
			NamedReference reference = new NamedReference(key, formula);
			_references.Add(key, reference);
			return reference;
		}
		public void Clear() { _references.Clear(); }
		internal bool Contains(string key) { return _references.ContainsKey(key); }
	}

	public class UltraCalcManager : UltraComponentBase
	{
		public UltraCalcManager() { }
		public UltraCalcManager(IContainer container) : base(container) { }

		public Control ContainingControl { get; set; }
		public NamedReferencesCollection NamedReferences { get; } = new NamedReferencesCollection();

		// The value of the formula, or an error value when it can't be worked out.
		public UltraCalcValue Calculate(string formula)
		{
			try
			{
				return new UltraCalcValue(Evaluate(formula, 0));
			}
			catch (Exception e) when (e is FormatException || e is ArithmeticException || e is KeyNotFoundException)
			{
				return new UltraCalcValue(e is DivideByZeroException ? "#DIV/0!" : e is KeyNotFoundException ? "#REF!" : "#VALUE!");
			}
		}

		private double Evaluate(string formula, int depth)
		{
			if (depth > 32) throw new FormatException("Circular reference.");
			return FormulaReader.Evaluate(formula, delegate(string name)
			{
				if (!NamedReferences.Contains(name)) throw new KeyNotFoundException(name);
				string text = NamedReferences[name].Formula;
				// A plain number is written as the current culture writes it.
				double number;
				if (double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out number)) return number;
				return Evaluate(text, depth + 1);
			});
		}
	}
}
