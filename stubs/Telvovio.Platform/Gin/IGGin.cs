// Stand-in for the module Gin (organisation units, functions, buildings), interface side: the server calls its client classes make.
using Telvovio.General;

namespace Telvovio.Gin.Interface
{
	/// <summary>Funkce (GINSFUN): názvy referenta, funkce, adresy a uzlu organizační struktury.</summary>
	public interface IGGinsfun
	{
		void NazvyReferentaFunkceUzluOrj(GString ixsFun, ref GString nazevReferenta, ref GString nazevFunkce, ref GString adresaFunkce, ref GString nazevUzlu);
	}

	/// <summary>Podřízenost uzlů (GINSPOD).</summary>
	public interface IGGinspod
	{
		/// <summary>Přímo podřízené uzly uzlu ixs s jejich názvy.</summary>
		GIxsAndName[] PodrizeneUzlyUzluSeJmeny(GString ixs);
	}

	/// <summary>Budovy (GINSBUD).</summary>
	public interface IGGinsbud
	{
		GString NazevBudovy(GString budovaKod);
	}

	/// <summary>Segmenty budov (GINSSBU).</summary>
	public interface IGGinssbu
	{
		GString NazevSegmentuBudovy(GString budovaKod, GString segmentKod);
	}

	/// <summary>Místnosti (GINSMIS).</summary>
	public interface IGGinsmis
	{
		GString NazevMistnosti(GString mistnostKod, GString budovaKod, GString segmentKod);
	}

	/// <summary>Spisové uzly (GINSESU).</summary>
	public interface IGDetGinsesu
	{
		/// <summary>Načte nadřízený uzel a IČO uzlu ixs.</summary>
		void ReadGinsesuDetail(GString ixs, out GString ixsNad, out GString ico);
	}

	/// <summary>Záznamy GINSTRE spisových uzlů.</summary>
	public interface IGGinstre
	{
		/// <summary>Ixs záznamu GINSTRE, který patří spisovému uzlu ixsIsu.</summary>
		GString GetIxsTreDleISU(GString ixsIsu);
	}
}
