// Stand-in for the platform Telvovio.General.ApplicationInterface: the initial sequence after sign-in (steps by their attribute) and the user menu.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Telvovio.ControlsLogic.Interface;
using Telvovio.General.ApplicationClient;

namespace Telvovio.General.ApplicationInterface
{
	/// <summary>Krok inicializační sekvence; order = pořadí kroku v sekvenci.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class InitialSequenceStepAttribute : Attribute
	{
		public InitialSequenceStepAttribute(Type stepType, int order) { StepType = stepType; Order = order; }

		public Type StepType { get; }
		public int Order { get; }
	}

	/// <summary>Krok inicializační sekvence.</summary>
	public interface IGInitialSequenceStep
	{
		GInitialSequenceResult Execute(GInitialSequenceContext context);
	}

	/// <summary>Stav sekvence po kroku.</summary>
	public enum InitialSequenceResult
	{
		/// <summary>The user must choose (output data); then the sequence runs again with the choice in the parameters.</summary>
		IsUserClicked,
		/// <summary>All steps are done.</summary>
		Finished
	}

	/// <summary>Kontext sekvence: uživatelský proces a parametry (klíč - hodnota).</summary>
	public class GInitialSequenceContext
	{
		public GInitialSequenceContext(GUserProcess userProcess, Dictionary<string, string> parameters = null)
		{
			UserProcess = new GInitialSequenceUserProcess(userProcess);
			Parameters = parameters ?? new Dictionary<string, string>();
		}

		public GInitialSequenceUserProcess UserProcess { get; }
		public Dictionary<string, string> Parameters { get; }
	}

	/// <summary>Uživatelský proces, jak ho vidí kroky sekvence.</summary>
	public class GInitialSequenceUserProcess
	{
		public GInitialSequenceUserProcess(GUserProcess userProcess) { Process = userProcess; }

		public GUserProcess Process { get; }
		public bool IsAuthorized { get { return Process.IsAuthorized; } }
		public GUserMenu UserMenu { get { return Process.UserMenu; } }
	}

	/// <summary>Výsledek kroku.</summary>
	public class GInitialSequenceResult
	{
		public GInitialSequenceResult(InitialSequenceResult result, string sequenceKey, Dictionary<string, string> stepParameters, GInitialSequenceOutputData1OfN outputData = null)
		{
			Result = result;
			SequenceKey = sequenceKey;
			StepParameters = stepParameters;
			OutputData = outputData;
		}

		public InitialSequenceResult Result { get; }
		public string SequenceKey { get; }
		public Dictionary<string, string> StepParameters { get; }
		public GInitialSequenceOutputData1OfN OutputData { get; }
	}

	/// <summary>Výběr 1 z N: nadpis, řádky, sloupce mřížky a klíčové sloupce (jejich hodnoty vybraného řádku jdou do parametrů).</summary>
	public class GInitialSequenceOutputData1OfN
	{
		public GInitialSequenceOutputData1OfN(string title, IEnumerable data, GGridFormat gridFormat, string[] keyColumns)
		{
			Title = title;
			Data = data;
			GridFormat = gridFormat;
			KeyColumns = keyColumns;
		}

		public string Title { get; }
		public IEnumerable Data { get; }
		public GGridFormat GridFormat { get; }
		public string[] KeyColumns { get; }
		public string[] AlwaysVisibleColumns { get; set; }
	}

	/// <summary>Běh sekvence: kroky (třídy s <see cref="InitialSequenceStepAttribute"/>) v jejich pořadí.</summary>
	public static class GInitialSequenceCommon
	{
		/// <summary>Runs the sequence from its first step.</summary>
		public static GInitialSequenceResult Start(GInitialSequenceContext context) { return Run(0, context); }

		/// <summary>Runs the step after step; after the last one the sequence ends and its parameters go to the Gpc of the user process.</summary>
		public static GInitialSequenceResult ExecuteNextStep(IGInitialSequenceStep step, GInitialSequenceContext context)
		{
			int index = Steps().IndexOf(step.GetType());
			if (index < 0)
				throw new GException(10000003, "Krok " + step.GetType().FullName + " není krokem inicializační sekvence.");
			return Run(index + 1, context);
		}

		static List<Type> Steps()
		{
			return GTypeLoader.Types(typeof(IGInitialSequenceStep).Assembly)
				.Select(t => t.GetCustomAttribute<InitialSequenceStepAttribute>()).Where(a => a != null)
				.OrderBy(a => a.Order).Select(a => a.StepType).Distinct().ToList();
		}

		static GInitialSequenceResult Run(int index, GInitialSequenceContext context)
		{
			List<Type> steps = Steps();
			if (index < steps.Count)
				return ((IGInitialSequenceStep)GTypeLoader.Construct(steps[index], context.UserProcess.Process)).Execute(context);
			foreach (KeyValuePair<string, string> p in context.Parameters)
				context.UserProcess.Process.Gpc[p.Key] = p.Value;
			return new GInitialSequenceResult(InitialSequenceResult.Finished, null, context.Parameters);
		}
	}

	/// <summary>Uživatelské menu: informace (např. aktivní spisovna) a akce.</summary>
	public class GUserMenu
	{
		public List<GUserMenuInfo> Infos { get; } = new List<GUserMenuInfo>();
		public List<GUserMenuAction> Actions { get; } = new List<GUserMenuAction>();

		/// <summary>Runs the action: its step's menu entries are dropped and the sequence runs again with the action's parameters.</summary>
		public GInitialSequenceResult Execute(GUserMenuAction action, GUserProcess userProcess)
		{
			Infos.RemoveAll(i => i.Id == action.Id);
			Actions.RemoveAll(a => a.Id == action.Id);
			return GInitialSequenceCommon.Start(new GInitialSequenceContext(userProcess, new Dictionary<string, string>(action.Parameters)));
		}
	}

	public class GUserMenuInfo
	{
		public string Id { get; set; }
		public string Title { get; set; }
		public string Value { get; set; }
	}

	/// <summary>Akce menu: spustí sekvenci znovu s parametry akce.</summary>
	public class GUserMenuAction
	{
		public string Id { get; set; }
		public string Title { get; set; }
		public Dictionary<string, string> Parameters { get; set; }
	}
}
