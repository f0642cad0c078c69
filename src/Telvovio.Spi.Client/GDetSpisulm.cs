using System;
using Telvovio.General;
using Telvovio.General.ApplicationClient;

namespace Telvovio.Spi.Client
{
	/// <summary>Detail uložného místa spisovny, čtený přes aplikační server (<see cref="GReaderSpiSpisulm"/>).</summary>
	public class GDetSpisulm : GAppLogicClient
	{
		public GDetSpisulm(GUserProcess userProcess)
			: base(userProcess)
		{
		}

		/// <summary>
		/// Načte umístění (místnost, segment, budovu), popis, typ a aktivitu uložného místa.
		/// Neexistuje-li uložné místo, vrací prázdné hodnoty.
		/// </summary>
		public void NactiInfoUlm(GString ixsUlm, out GString mistnostKod, out GString segmentKod, out GString budovaKod,
			out GString popis, out GInt16 kodTyu, out GInt16 aktivita)
		{
			// An empty identifier is rejected before any reader is created, so no server request
			// is made for it.
			if (ixsUlm == null || ixsUlm.IsNullOrEmpty)
				throw new GArgumentNullException(23100516);

			try
			{
				GReaderSpiSpisulm oReader = new GReaderSpiSpisulm(UserProcess);
				if (oReader.SetValidData(ixsUlm))
				{
					mistnostKod = oReader.MistnostKod;
					segmentKod = oReader.SegmentKod;
					budovaKod = oReader.BudovaKod;
					popis = oReader.Popis;
					kodTyu = oReader.KodTyu;
					aktivita = oReader.Aktivita;
				}
				else
				{
					// Out parameters must be assigned on every path. A missing storage place
					// therefore gives typed nulls instead of an exception.
					mistnostKod = GString.Null;
					segmentKod = GString.Null;
					budovaKod = GString.Null;
					popis = GString.Null;
					kodTyu = GInt16.Null;
					aktivita = GInt16.Null;
				}
			}
			catch (GException)
			{
				// A GException passes through with its own codes. Only other exceptions get
				// wrapped below.
				throw;
			}
			catch (Exception exc)
			{
				throw new GException(23100517, 23120054, exc);
			}
		}
	}
}
