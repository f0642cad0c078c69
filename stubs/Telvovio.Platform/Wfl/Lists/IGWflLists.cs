// Stand-in for the neighbouring module Wfl (interface side): server interface of the Wfl lists.
using System.Data;
using Telvovio.General;
using Telvovio.Wfl.Interface;

namespace Telvovio.Wfl.Interface.Lists
{
	/// <summary>Seznamy Wfl.</summary>
	public interface IGWflLists
	{
		/// <summary>Dokumenty a spisy převzaté z jiné agendy (sloupce ixp, priz_spis, s_vyriz, s_uzav).</summary>
		DataTable SeznamKPrevzetiZJineAgendy(params GFilter<FilWflspid>[] filters);
	}
}
