// Stand-in for the neighbouring module Wfl (interface side): static rules and constants of Wfl.
using System;
using System.Text;
using Telvovio.General;

namespace Telvovio.Wfl.Interface
{
	/// <summary>Společná pravidla Wfl.</summary>
	public static class IGWflCommon
	{
		/// <summary>Proměnná prostředí, jejíž hodnota 1 značí vývojové prostředí.</summary>
		public const string VyvojEnvironmentVariable = "TELVOVIO_VYVOJ";

		/// <summary>Vývojové prostředí (chyby se nepotlačují, zapínají se rozpracované funkce).</summary>
		public static bool IsVyvoj()
		{
			return Environment.GetEnvironmentVariable(VyvojEnvironmentVariable) == "1";
		}

		/// <summary>Přidá větu do složeného textu, každou na nový řádek.</summary>
		public static void CreateSlozenyText(string text, ref StringBuilder slozenyText)
		{
			if (slozenyText == null)
				slozenyText = new StringBuilder();
			if (string.IsNullOrEmpty(text))
				return;
			if (slozenyText.Length > 0)
				slozenyText.Append(Environment.NewLine);
			slozenyText.Append(text);
		}

		/// <summary>Sloupec s příznakem označení řádku v seznamu (2 = akce provedena, 3 = neprovedena).</summary>
		public static string GetColumnNamePriznakuOznaceni()
		{
			return "priz_oznaceni";
		}

		public static GAkceEntityVBalikuReguestDto GetGAkceEntityVBalikuReguestDto(GString ixsZup, GString ixp, GString ixsSpi)
		{
			return new GAkceEntityVBalikuReguestDto { ixs_zup = ixsZup, ixp = ixp, ixs_spi = ixsSpi };
		}

		/// <summary>Ikona bez obrázku a popisu.</summary>
		public static GIconDefinition GetGIconDefinitionEmpty()
		{
			return new GIconDefinition { ikona = string.Empty, tooltip = string.Empty };
		}

		/// <summary>Forma podle příznaků fyzické a elektronické části.</summary>
		public static TypFormyDokumentu GetTypFormyBaliku(short sFyz, short sEle)
		{
			if (sFyz != 0 && sEle != 0)
				return TypFormyDokumentu.Hybridni;
			if (sEle != 0)
				return TypFormyDokumentu.Elektronicky;
			return sFyz != 0 ? TypFormyDokumentu.Fyzicky : TypFormyDokumentu.Null;
		}

		/// <summary>Konec dne zadaného data (horní mez filtru "do").</summary>
		public static GDateTime ResolveDateTimeDo(GDateTime datumDo)
		{
			if ((object)datumDo == null || datumDo.IsNull)
				return GDateTime.Null;
			return new GDateTime(datumDo.Value.Date.AddDays(1).AddSeconds(-1));
		}
	}

	/// <summary>Konstanty Wfl.</summary>
	public static class GWflConstants
	{
		/// <summary>Identifikátory textů chyb Wfl.</summary>
		public static class ErrWflMessage
		{
			/// <summary>Text "{0}" (jediný argument).</summary>
			public const int ExceptionTextArg1 = 22120001;
		}
	}
}
