/*
 * Carries the spisovna's storage-location hierarchy of building, segment, room and storage place,
 * plus detail, filter and placement records. Each level's DTO feeds the constructor of its tree
 * node. That constructor copies aktivita and builds a GUlozneMistoKodDto holding the level's own
 * code and every code above it. Nodes nest through their Nodes lists, while the base node's ID and
 * IDParent let the same tree travel as a flat list.
 */
using System.Collections.Generic;
using Telvovio.General;

namespace Telvovio.Spi.Interface
{
	/// <summary>Budova spisovny.</summary>
	public class GBudovaDto : IGDto
	{
		public GString budova_kod { get; set; }
		public GString budova_naz { get; set; }
		public GInt16 aktivita { get; set; }
	}

	/// <summary>Segment budovy.</summary>
	public class GSegmentDto : IGDto
	{
		public GString budova_kod { get; set; }
		public GString segment_kod { get; set; }
		public GString segment_naz { get; set; }
		public GInt16 aktivita { get; set; }
	}

	/// <summary>Místnost segmentu.</summary>
	public class GMistnostDto : IGDto
	{
		public GString budova_kod { get; set; }
		public GString segment_kod { get; set; }
		public GString mistnost_kod { get; set; }
		public GString mistnost_naz { get; set; }
		public GInt16 aktivita { get; set; }
	}

	/// <summary>Kódování uzlu stromu uložných míst (budova, segment, místnost, uložné místo).</summary>
	public class GUlozneMistoKodDto : IGDto
	{
		/// <summary>
		/// Every code starts as GString.Null, so a node's depth shows in how many codes are filled:
		/// a room node sets three and leaves ixs_ulm at GString.Null.
		/// </summary>
		public GString budova_kod { get; set; } = GString.Null;
		public GString segment_kod { get; set; } = GString.Null;
		public GString mistnost_kod { get; set; } = GString.Null;
		public GString ixs_ulm { get; set; } = GString.Null;
	}

	/// <summary>Uzel lineárního stromu uložných míst.</summary>
	public class GTreeNodeULMDto : IGDto
	{
		/// <summary>
		/// No node constructor here sets Text, ID, IDParent or ImageIndex; the caller assigns them
		/// when building the tree.
		/// </summary>
		public GString Text { get; set; }
		public GString ID { get; set; }
		public GString IDParent { get; set; }
		public GInt16 ImageIndex { get; set; }
		public GInt16 aktivita { get; set; }
		public GUlozneMistoKodDto ulozneMisto_kod { get; set; }
	}

	/// <summary>Uzel stromu: budova se segmenty.</summary>
	public class GBudovaTreeNodeDto : GTreeNodeULMDto
	{
		/// <summary>
		/// The constructor reads budova at once, so a null argument throws NullReferenceException.
		/// It copies only budova_kod into the code, so segment_kod, mistnost_kod and ixs_ulm stay
		/// GString.Null.
		/// </summary>
		public GBudovaTreeNodeDto(GBudovaDto budova)
		{
			aktivita = budova.aktivita;
			ulozneMisto_kod = new GUlozneMistoKodDto { budova_kod = budova.budova_kod };
		}

		/// <summary>
		/// This list has no initializer, so it stays null until the caller assigns one; the same
		/// holds for Nodes on segment and room nodes.
		/// </summary>
		public List<GSegmentTreeNodeDto> Nodes { get; set; }
	}

	/// <summary>Uzel stromu: segment s místnostmi.</summary>
	public class GSegmentTreeNodeDto : GTreeNodeULMDto
	{
		public GSegmentTreeNodeDto(GSegmentDto segment)
		{
			aktivita = segment.aktivita;
			ulozneMisto_kod = new GUlozneMistoKodDto { budova_kod = segment.budova_kod, segment_kod = segment.segment_kod };
		}

		public List<GMistnostTreeNodeDto> Nodes { get; set; }
	}

	/// <summary>Uzel stromu: místnost s uložnými místy.</summary>
	public class GMistnostTreeNodeDto : GTreeNodeULMDto
	{
		public GMistnostTreeNodeDto(GMistnostDto mistnost)
		{
			aktivita = mistnost.aktivita;
			ulozneMisto_kod = new GUlozneMistoKodDto { budova_kod = mistnost.budova_kod, segment_kod = mistnost.segment_kod, mistnost_kod = mistnost.mistnost_kod };
		}

		public List<GUlozneMistoTreeNodeDto> Nodes { get; set; }
	}

	/// <summary>Uzel stromu: uložné místo.</summary>
	public class GUlozneMistoTreeNodeDto : GTreeNodeULMDto
	{
		/// <summary>
		/// This is the only level that fills ixs_ulm, so all four codes are set. It has no Nodes
		/// list, which makes it the leaf, and it takes a GSpisulmDto row rather than a
		/// GUlozneMistoDto.
		/// </summary>
		public GUlozneMistoTreeNodeDto(GSpisulmDto ulozneMisto)
		{
			aktivita = ulozneMisto.aktivita;
			ulozneMisto_kod = new GUlozneMistoKodDto { budova_kod = ulozneMisto.budova_kod, segment_kod = ulozneMisto.segment_kod, mistnost_kod = ulozneMisto.mistnost_kod, ixs_ulm = ulozneMisto.ixs_ulm };
		}
	}

	/// <summary>Řádek číselníku uložných míst (SPISULM).</summary>
	public class GSpisulmDto : IGDto
	{
		/// <summary>
		/// Unlike GUlozneMistoDto, these properties have no initializer. Any that are not set keep
		/// the type's default rather than GString.Null and pass unchanged into the leaf node's
		/// codes.
		/// </summary>
		public GString ixs_ulm { get; set; }
		public GString popis { get; set; }
		public GInt16 aktivita { get; set; }
		public GString budova_kod { get; set; }
		public GString segment_kod { get; set; }
		public GString mistnost_kod { get; set; }
	}

	/// <summary>Detail uložného místa.</summary>
	public class GUlozneMistoDto : IGDto
	{
		public GString ixs_ulm { get; set; } = GString.Null;
		public GString popis { get; set; } = GString.Null;
		public GInt16 aktivita { get; set; } = GInt16.Null;
		public GInt16 kod_tyu { get; set; } = GInt16.Null;
		public GString budova_kod { get; set; } = GString.Null;
		public GString segment_kod { get; set; } = GString.Null;
		public GString mistnost_kod { get; set; } = GString.Null;
		public GString ixs_spi { get; set; } = GString.Null;
	}

	/// <summary>Detail umístění: ID, budova, segment, místnost, úroveň a nadřízené uložné místo.</summary>
	public class GUmisteniDto : IGDto
	{
		public GString ixs_ulm { get; set; } = GString.Null;
		public GString budova_kod { get; set; } = GString.Null;
		public GString segment_kod { get; set; } = GString.Null;
		public GString mistnost_kod { get; set; } = GString.Null;
		public GInt16 uroven { get; set; } = GInt16.Null;
		public GString ixs_ulm_nad { get; set; } = GString.Null;
	}

	/// <summary>Filtr seznamu uložných míst.</summary>
	public class GUloznaMistaFilterDto : IGDto
	{
		public GString budova_kod { get; set; } = GString.Null;
		public GString segment_kod { get; set; } = GString.Null;
		public GString mistnost_kod { get; set; } = GString.Null;
		public GString ixs_ulm { get; set; } = GString.Null;
		public bool pouzeAktivni { get; set; }
	}

	/// <summary>Uložení balíku nebo dokumentů: uložné místo a údaje o umístění.</summary>
	public class GUlozeniDto : IGDto
	{
		/// <summary>
		/// Only ixs_ulm has an initializer; the text and decimal placement values keep their types'
		/// defaults unless set.
		/// </summary>
		public GString ixs_ulm { get; set; } = GString.Null;
		public GString umisteni { get; set; }
		public GString police { get; set; }
		public GString paprsek { get; set; }
		public GDecimal bm_pos { get; set; }
		public GDecimal bm { get; set; }
		public GDecimal kubatura { get; set; }
		public GDecimal vaha { get; set; }
	}
}
