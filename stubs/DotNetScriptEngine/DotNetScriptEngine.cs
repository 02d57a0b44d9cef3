// Stand-in for the Intel.DotNetScriptEngine library (not in the repository): compiles a script and runs it.
// VBScript is compiled with Roslyn (Microsoft.CodeAnalysis.VisualBasic); JScript.NET has no compiler here,
// so JScript is parsed and run by Jint, with each "import Namespace;" line making that namespace's types visible.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text.RegularExpressions;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.VisualBasic;
using Jint;

namespace Intel.DotNetScriptEngine
{
	public enum ScriptEngineType { Unknown, JScript, VBScript }

	/// <summary>What a script sees of the program that runs it.</summary>
	public interface DotNetScriptHostInterface
	{
		void Log(string message);
		string GetVariable(string name);
		void SetVariable(string name, string value);
	}

	/// <summary>Variables of a test case that a script reads and writes.</summary>
	public interface IScriptEnv
	{
		object GetVariable(string name);
		void SetVariable(string name, object value);
	}

	/// <summary>Reached by scripts while they run (Imports/import Intel.DotNetScriptEngine).</summary>
	public static class ScriptContext
	{
		public static DotNetScriptHostInterface Host { get; internal set; }
		public static IScriptEnv Env { get; internal set; }
		public static void Abort() { throw new ScriptAbortCalledException(); }
	}

	public class ScriptAbortCalledException : Exception
	{
		public ScriptAbortCalledException() : base("Script aborted") { }
	}

	public class CompilationErrorInfo
	{
		public string Description;
		public int ErrorNumber;
		public int LineNumber;
		public int StartColumn;
		public int EndColumn;
		/// <summary>0 is an error, 1 a warning.</summary>
		public int Severity;
	}

	public delegate void CompilationErrorHandler(DotNetScriptEngine sender, CompilationErrorInfo CompileError);

	public class DotNetScriptEngine
	{
		public event CompilationErrorHandler OnCompilationError;

		private static readonly Regex ImportLine = new Regex(@"^\s*import\s+([\w.]+)\s*;", RegexOptions.Multiline);
		private readonly ScriptEngineType type;
		private readonly string code;
		private readonly DotNetScriptHostInterface host;
		private readonly IScriptEnv env;
		private readonly ArrayList references;
		private byte[] image;
		private Jint.Prepared<Acornima.Ast.Script>? prepared;

		public DotNetScriptEngine(ScriptEngineType type, string code, DotNetScriptHostInterface hostInterface, IScriptEnv env, ArrayList references)
		{
			this.type = type;
			this.code = code ?? "";
			this.host = hostInterface;
			this.env = env;
			this.references = references ?? new ArrayList();
		}

		public bool Compile()
		{
			image = null;
			prepared = null;
			if (type == ScriptEngineType.VBScript) return CompileVB();
			if (type == ScriptEngineType.JScript) return CompileJScript();
			Report(new CompilationErrorInfo { Description = "Unknown script engine type", LineNumber = 1 });
			return false;
		}

		public void Run()
		{
			if (image == null && prepared == null && !Compile())
				throw new InvalidOperationException("The script does not compile");
			ScriptContext.Host = host;
			ScriptContext.Env = env;
			try
			{
				if (image != null) RunVB(); else RunJScript();
			}
			finally
			{
				ScriptContext.Host = null;
				ScriptContext.Env = null;
			}
		}

		private void Report(CompilationErrorInfo info)
		{
			if (OnCompilationError != null) OnCompilationError(this, info);
		}

		/// <summary>Reference names are looked up as given, in the current folder, then beside the runtime's own assemblies.</summary>
		private IEnumerable<string> ReferencePaths()
		{
			string runtime = Path.GetDirectoryName(typeof(object).Assembly.Location);
			var paths = new List<string> { typeof(ScriptContext).Assembly.Location };
			foreach (object r in references)
			{
				string name = (string)r;
				string found = new[] { name, Path.Combine(Directory.GetCurrentDirectory(), name), Path.Combine(runtime, name) }.FirstOrDefault(File.Exists);
				if (found == null)
					Report(new CompilationErrorInfo { Description = "Reference not found: " + name, LineNumber = 0 });
				else
					paths.Add(Path.GetFullPath(found));
			}
			return paths.Distinct(StringComparer.OrdinalIgnoreCase);
		}

		private bool CompileVB()
		{
			var refs = ReferencePaths().ToList();
			string vbRuntime = Path.Combine(Path.GetDirectoryName(typeof(object).Assembly.Location), "Microsoft.VisualBasic.dll");
			if (File.Exists(vbRuntime)) refs.Add(vbRuntime);
			var compilation = VisualBasicCompilation.Create("Script" + Guid.NewGuid().ToString("N"),
				new[] { VisualBasicSyntaxTree.ParseText(code) },
				refs.Distinct(StringComparer.OrdinalIgnoreCase).Select(p => MetadataReference.CreateFromFile(p)),
				new VisualBasicCompilationOptions(OutputKind.DynamicallyLinkedLibrary));
			using (var stream = new MemoryStream())
			{
				var result = compilation.Emit(stream);
				foreach (Diagnostic d in result.Diagnostics)
				{
					if (d.Severity != DiagnosticSeverity.Error && d.Severity != DiagnosticSeverity.Warning) continue;
					var span = d.Location.GetLineSpan();
					int number;
					int.TryParse(new string(d.Id.Where(char.IsDigit).ToArray()), out number);
					Report(new CompilationErrorInfo
					{
						Description = d.GetMessage(),
						ErrorNumber = number,
						LineNumber = span.StartLinePosition.Line + 1,
						StartColumn = span.StartLinePosition.Character + 1,
						EndColumn = span.EndLinePosition.Character,
						Severity = d.Severity == DiagnosticSeverity.Error ? 0 : 1
					});
				}
				if (result.Success) image = stream.ToArray();
				return result.Success;
			}
		}

		private void RunVB()
		{
			Assembly assembly = Assembly.Load(image);
			MethodInfo main = assembly.GetTypes()
				.Select(t => t.GetMethod("Main", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static, null, Type.EmptyTypes, null))
				.FirstOrDefault(m => m != null);
			if (main == null) throw new MissingMethodException("The script has no Sub Main()");
			try
			{
				main.Invoke(null, null);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		private bool CompileJScript()
		{
			try
			{
				// Import lines become blank lines, so line numbers stay those of the code shown.
				prepared = Jint.Engine.PrepareScript(ImportLine.Replace(code, ""));
				return true;
			}
			catch (ScriptPreparationException e) when (e.InnerException is Acornima.ParseErrorException)
			{
				var error = (Acornima.ParseErrorException)e.InnerException;
				Report(new CompilationErrorInfo { Description = error.Error.Description, LineNumber = error.LineNumber, StartColumn = error.Column + 1, Severity = 0 });
				return false;
			}
		}

		private void RunJScript()
		{
			var assemblies = ReferencePaths().Select(Assembly.LoadFrom).ToArray();
			var engine = new Jint.Engine(options => options.AllowClr(assemblies));
			foreach (Match m in ImportLine.Matches(code))
			{
				string ns = m.Groups[1].Value;
				foreach (Assembly a in assemblies)
					foreach (Type t in a.GetExportedTypes())
						// JavaScript's own globals (String, Math, ...) stay as they are.
						if (t.Namespace == ns && !t.IsNested && !t.IsGenericTypeDefinition && engine.GetValue(t.Name).IsUndefined())
							engine.SetValue(t.Name, Jint.Runtime.Interop.TypeReference.CreateTypeReference(engine, t));
			}
			engine.Execute(prepared.Value);
		}
	}
}
