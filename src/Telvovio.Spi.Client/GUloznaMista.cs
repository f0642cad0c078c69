/*
 * Wraps the server-side IGUloznaMista logic for storage places and turns its tables into DTOs for
 * a tree of buildings, segments, rooms and storage places. GetDataStromuULM builds nested node
 * objects, where each level loads its children through the next level's list method.
 * GetDataStromuULMLinearne instead produces one flat list in which each node points to its parent
 * through IDParent. Both entry points first store two filter flags in instance properties, and the
 * per-level list methods read those properties, so the flags act as shared state for the whole
 * build. Most of the other public methods pass reads and writes directly to the app-logic object.
 */
namespace Telvovio.Spi.Client
{
    using System;
    using System.Collections.Generic;
    using Telvovio.General;
    using Telvovio.General.ApplicationInterface;
    using Telvovio.General.ApplicationClient;
    using Telvovio.Spi.Interface;

    /// <summary>
    /// Třída pro práci s uložnými místy.
    /// </summary>
    public class GUloznaMista : GAppLogicClient
    {
        #region Private a protected položky (včetně implementace metod tříd)

        /// <summary>
        /// Proxy created in the constructor. Every server call of this class goes through it, and
        /// no member checks it for null.
        /// </summary>
        IGUloznaMista m_oAppLogic = null;
        /// <summary>
        /// Filter flag read by GetSeznamBudov, GetSeznamSegmentu and GetSeznamMistnosti.
        /// GetDataStromuULM and GetDataStromuULMLinearne overwrite it, so later calls on the same
        /// instance keep the last value set, or true if it was never set.
        /// </summary>
        protected bool PouzeSUloznymMistem { get; set; } = true;

        /// <summary>
        /// Also read by GetListUlozneMistoTreeNodeDto and by the linear builder's SeznamUmisteni
        /// call, so it filters every level down to the storage places themselves.
        /// </summary>
        protected bool PouzeAktivniUloznaMista { get; set; } = true;

        #endregion //Private a protected položky
        #region Veřejné metody a vlastnosti

        /// <summary>
        /// Konstruktor třídy.
        /// </summary>
        public GUloznaMista(GUserProcess userProcess) : base(userProcess)
        {
            m_oAppLogic = (IGUloznaMista)UserProcess.CreateObject(typeof(Telvovio.Spi.Interface.IGUloznaMista));
        }

        /// <summary>
        /// Raw table variant that takes the flags as arguments and leaves the instance properties
        /// untouched.
        /// </summary>
        public GUloznaMistaDataSet.SeznamBudovDataTable SeznamBudov(bool pouzeSUloznymMistem, bool pouzeAktivniUloznaMista)
        {
            return m_oAppLogic.SeznamBudov(pouzeSUloznymMistem, pouzeAktivniUloznaMista);
        }

        public List<GBudovaDto> GetSeznamBudov()
        {
            // Uses the instance flags, so the result depends on the last GetDataStromuULM* call on
            // this instance.
            GUloznaMistaDataSet.SeznamBudovDataTable seznam = m_oAppLogic.SeznamBudov(PouzeSUloznymMistem, PouzeAktivniUloznaMista);
            List<GBudovaDto> seznamDtoList = new List<GBudovaDto>();
            foreach (GUloznaMistaDataSet.SeznamBudovRow budova in seznam)
            {
                // Only the code, name and activity are copied; no other column of the row reaches
                // the DTO.
                GBudovaDto budovaDto = new GBudovaDto();
                budovaDto.budova_kod = budova.budova_kod;
                budovaDto.budova_naz = budova.budova_naz;
                budovaDto.aktivita = budova.aktivita;
                
                seznamDtoList.Add(budovaDto);
            }
            return seznamDtoList;
        }

        /// <summary>
        /// Builds a building node and loads its whole subtree at once: segments, then rooms, then
        /// storage places, with one server call per parent node. The building's ID is just its
        /// normalized code, for example "B 1" becomes "B_1", and every descendant ID begins with
        /// it.
        /// </summary>
        public GBudovaTreeNodeDto GetBudovatTreeDto(GBudovaDto _budovaDto)
        {
            if (_budovaDto == null)
                throw new GArgumentNullException(23100512);

            GBudovaTreeNodeDto treeBudovaDto = new GBudovaTreeNodeDto(_budovaDto);
            // The ID must be set before the segments are loaded, because each child ID is built
            // from it.
            treeBudovaDto.ID = NormalizujID(_budovaDto.budova_kod);
            treeBudovaDto.Nodes = GetListSegmentTreeNodeDto(_budovaDto.budova_kod, treeBudovaDto.ID);

            //vlastnosti nodu
            treeBudovaDto.ImageIndex = 1;
            treeBudovaDto.Text = _budovaDto.budova_naz.Trimmed;
            return treeBudovaDto;
        }

        public GSegmentTreeNodeDto GetSegmentTreeDto(GSegmentDto _segmentDto, GString IDParent)
        {
            if (_segmentDto == null)
                throw new GArgumentNullException(23100513);

            // The child ID is IDParent, a pipe and the normalized segment code, for example
            // "B_1|S_2". That ID then becomes the IDParent of the rooms loaded below it.
            GSegmentTreeNodeDto segmentTreeDto = new GSegmentTreeNodeDto(_segmentDto);
            segmentTreeDto.IDParent = IDParent;
            segmentTreeDto.ID = GetID(segmentTreeDto.IDParent, _segmentDto.segment_kod);
            segmentTreeDto.Nodes = GetListMistnostTreeNodeDto(_segmentDto.budova_kod, _segmentDto.segment_kod, segmentTreeDto.ID);

            //vlastnosti nodu
            segmentTreeDto.ImageIndex = 2;
            segmentTreeDto.Text = _segmentDto.segment_naz.Trimmed;
            return segmentTreeDto;
        }

        public GMistnostTreeNodeDto GetMistnostTreeDto(GMistnostDto _mistnostDto, GString IDParent)
        {
            if (_mistnostDto == null)
                throw new GArgumentNullException(23100515);

            GMistnostTreeNodeDto mistnostTreeDto = new GMistnostTreeNodeDto(_mistnostDto);
            mistnostTreeDto.IDParent = IDParent;
            mistnostTreeDto.ID = GetID(mistnostTreeDto.IDParent, _mistnostDto.mistnost_kod);

            //vlastnosti nodu
            mistnostTreeDto.ImageIndex = 3;
            mistnostTreeDto.Text = _mistnostDto.mistnost_naz.Trimmed;
            // The storage places load after the room's own properties are set, and only the room's
            // ID is passed down to them, as their IDParent.
            mistnostTreeDto.Nodes = GetListUlozneMistoTreeNodeDto(_mistnostDto.budova_kod, _mistnostDto.segment_kod, _mistnostDto.mistnost_kod, mistnostTreeDto.ID);

            return mistnostTreeDto;
        }

        /// <summary>
        /// Only the child part is normalized here. In the builders, the parent part is always a
        /// value that NormalizujID or GetID has already produced.
        /// </summary>
        private GString GetID(GString _IDParent, GString ID)
        {
            return _IDParent + "|" + NormalizujID(ID);
        }

        /// <summary>
        /// Makes a code usable inside a pipe-separated ID. A null-valued GString becomes "null", an
        /// empty one becomes "*", and otherwise spaces become underscores, so "2 NP" gives "2_NP".
        /// A null reference throws instead.
        /// </summary>
        private GString NormalizujID(GString _ID)
        {
            if (_ID == null)
                throw new GArgumentNullException(23900008);

            if (_ID.IsNull)
                _ID = "null";
            else if (_ID.ToString() == "")
                _ID = "*";
            else
                _ID = _ID.ToString().Replace(" ", "_");
            return _ID;
        }

        public List<GUlozneMistoTreeNodeDto> GetListUlozneMistoTreeNodeDto(GString _budovaKod, GString _segmentKod, GString _mistnostKod, GString IDParent)
        {
            // ixsUlm is passed as Null and subordinate places are included. Every returned place
            // becomes a direct child of the room node in this tree.
            List<GSpisulmDto> seznam = GetSeznamUloznychMist(_budovaKod, _segmentKod, _mistnostKod, GString.Null, PouzeAktivniUloznaMista, true);
            List<GUlozneMistoTreeNodeDto> seznamDto = new List<GUlozneMistoTreeNodeDto>();
            foreach (GSpisulmDto ulozneMisto in seznam)
            {
                seznamDto.Add(GetUlozneMistoTreeDto(ulozneMisto, IDParent));
            }
            return seznamDto;
        }

        public GUlozneMistoTreeNodeDto GetUlozneMistoTreeDto(GSpisulmDto _ulozneMistoDto, GString IDParent)
        {
            if (_ulozneMistoDto == null)
                throw new GArgumentNullException(23900002);
            GUlozneMistoTreeNodeDto treeUlozneMistoDto = new GUlozneMistoTreeNodeDto(_ulozneMistoDto);
            treeUlozneMistoDto.IDParent = IDParent;
            // Unlike the other levels, ixs_ulm is appended as it is, without NormalizujID, so any
            // spaces in it are kept.
            treeUlozneMistoDto.ID = IDParent + "|" + _ulozneMistoDto.ixs_ulm;
            //vlastnosti nodu
            treeUlozneMistoDto.ImageIndex = 4;
            treeUlozneMistoDto.Text = _ulozneMistoDto.popis.Trimmed;
           
            return treeUlozneMistoDto;
        }

        /// <summary>
        /// Nactení položek do stromu - hierarchicky.
        /// </summary>
        /// <param name="_pouzeSUloznymMistem">Načítat pouze budovy segmenty apod, kde jsou uložená nějaká úložná místa.</param>
        /// <returns></returns>
        public List<GBudovaTreeNodeDto> GetDataStromuULM(bool _pouzeSUloznymMistem, bool pouzeAktivniUloznaMista = true)
        {
            // Any failure, including a server error from a nested level, is rethrown as one
            // GException with the original exception as its inner exception, and no partial list
            // is returned.
            try
            {
                // Both flags must be stored before GetSeznamBudov runs, because every level below
                // reads them from these properties rather than from parameters.
                PouzeSUloznymMistem = _pouzeSUloznymMistem;
                PouzeAktivniUloznaMista = pouzeAktivniUloznaMista;

                List<GBudovaTreeNodeDto> seznamDto = new List<GBudovaTreeNodeDto>();
                foreach (GBudovaDto budova in GetSeznamBudov())
                {
                    seznamDto.Add(GetBudovatTreeDto(budova));
                }

                return seznamDto;
            }
            catch (Exception exc)
            {
                throw new GException(23100514, 23120271, exc);
            }

        }

        /// <summary>
        /// Nactení položek do stromu - linearne.
        /// </summary>
        /// <param name="_pouzeSUloznymMistem">Načítat pouze budovy segmenty apod, kde jsou uložená nějaká úložná místa.</param>
        /// <returns></returns>
        public List<GTreeNodeULMDto> GetDataStromuULMLinearne(bool _pouzeSUloznymMistem, bool pouzeAktivniUloznaMista = true)
        {
            try
            {
                PouzeSUloznymMistem = _pouzeSUloznymMistem;
                PouzeAktivniUloznaMista = pouzeAktivniUloznaMista;

                List<GTreeNodeULMDto> seznamDto = new List<GTreeNodeULMDto>();
                // Nodes are appended in pre-order. A building comes first, then each segment
                // followed by its rooms and their storage places, so every node in the list comes
                // after its parent.
                foreach (GBudovaDto budova in GetSeznamBudov())
                {
                    AddTreeNodeULMDto(budova, ref seznamDto);
                }

                return seznamDto;
            }
            catch (Exception exc)
            {
                throw new GException(23900003, 23120271, exc);
            }

        }

        /// <summary>
        /// Returns null when the text is null-valued or empty, and every caller then skips that
        /// node along with its whole subtree, so an unnamed building hides all of its contents. The
        /// ID is normalized again even when GetID has already composed it; for such IDs only the
        /// space replacement repeats. IDParent is stored unchanged.
        /// </summary>
        private GTreeNodeULMDto GetTreeNodeULMDto(GString _text, GString _ID, GString _IDParent, GInt16 _ImageIndex, GInt16 _aktivita)
        {
            if (_text == null)
                throw new GArgumentNullException(23900006);
            
            if (_text.IsNullOrEmpty)
                return null;

            if (_ImageIndex == null || _ImageIndex.IsNull)
                throw new GArgumentNullException(23900007);
            
            if (_ID == null)
                throw new GArgumentNullException(23900005);

            GTreeNodeULMDto _nodeDto = new GTreeNodeULMDto();
            _nodeDto.Text = _text;
            _nodeDto.ID = NormalizujID(_ID);
            _nodeDto.IDParent = _IDParent;
            _nodeDto.ImageIndex = _ImageIndex;
            _nodeDto.aktivita = _aktivita;

            return _nodeDto;
        }

        private void AddTreeNodeULMDto(GBudovaDto _budova, ref List<GTreeNodeULMDto> _masterList)
        {
            // A building node gets an empty IDParent, which marks it as a root of the flat list.
            // It carries only budova_kod in ulozneMisto_kod, and each lower level adds one more
            // code part.
            GTreeNodeULMDto budovaNode = GetTreeNodeULMDto(_budova.budova_naz, _budova.budova_kod, string.Empty, 1, _budova.aktivita);

            if (budovaNode != null)
            {
                GUlozneMistoKodDto budovaKodDto = new GUlozneMistoKodDto();
                budovaKodDto.budova_kod = _budova.budova_kod;
                budovaNode.ulozneMisto_kod = budovaKodDto;

                //linearní růst nodlu
                budovaNode.ulozneMisto_kod = budovaKodDto;
                _masterList.Add(budovaNode);

                foreach (GSegmentDto _segmentDto in GetSeznamSegmentu(_budova.budova_kod))
                {
                    AddTreeNodeULMDto(_segmentDto, budovaNode.ID, ref _masterList);
                }
            }
        }

        private void AddTreeNodeULMDto(GSegmentDto _segment, GString _IDParent, ref List<GTreeNodeULMDto> _masterList)
        {
            // The segment ID is composed under the building node's ID, and that ID is passed to
            // the rooms as their IDParent.
            GTreeNodeULMDto segmentNode = GetTreeNodeULMDto(_segment.segment_naz, GetID(_IDParent, _segment.segment_kod), _IDParent, 2, _segment.aktivita);
            if (segmentNode != null)
            {
                GUlozneMistoKodDto segmentKodDto = new GUlozneMistoKodDto();
                segmentKodDto.budova_kod = _segment.budova_kod;
                segmentKodDto.segment_kod = _segment.segment_kod;
                segmentNode.ulozneMisto_kod = segmentKodDto;

                //linearní růst nodlu
                _masterList.Add(segmentNode);

                foreach (GMistnostDto _mistnostDto in GetSeznamMistnosti(_segment.budova_kod, _segment.segment_kod))
                {
                    AddTreeNodeULMDto(_mistnostDto, segmentNode.ID, ref _masterList);
                }
            }
        }

        private void AddTreeNodeULMDto(GMistnostDto _mistnost, GString _IDparent, ref List<GTreeNodeULMDto> _masterList)
        {
            GTreeNodeULMDto mistnoastNode = GetTreeNodeULMDto(_mistnost.mistnost_naz, GetID(_IDparent, _mistnost.mistnost_kod), _IDparent, 3, _mistnost.aktivita);
            if (mistnoastNode != null)
            {
                GUlozneMistoKodDto mistnostKodDto = new GUlozneMistoKodDto();
                mistnostKodDto.budova_kod = _mistnost.budova_kod;
                mistnostKodDto.segment_kod = _mistnost.segment_kod;
                mistnostKodDto.mistnost_kod = _mistnost.mistnost_kod;
                mistnoastNode.ulozneMisto_kod = mistnostKodDto;

                //linearní růst nodu
                _masterList.Add(mistnoastNode);

                // All storage places of the room come back in one table covering every depth. Rows
                // with uroven 1 become children of the room, and AddTreeNodePodrizeneULMDto
                // attaches the deeper rows below them.
                GUloznaMistaDataSet.SeznamUmisteniDataTable umisteniDataTable = SeznamUmisteni(_mistnost.budova_kod, _mistnost.segment_kod, _mistnost.mistnost_kod, PouzeAktivniUloznaMista);
                // This value stays 1 in the loop. It only marks the level being matched here and
                // is passed by value to the recursive helper.
                int uroven = 1;
                foreach (GUloznaMistaDataSet.SeznamUmisteniRow umisteniRow in umisteniDataTable.Rows)
                {
                    if (umisteniRow.uroven.Value == uroven)
                    {
                        // A row whose trimmed description is empty is dropped, together with every
                        // place under it.
                        GTreeNodeULMDto ulmNode = GetTreeNodeULMDto(umisteniRow.popis.BaseValueTrimmed, GetID(mistnoastNode.ID, umisteniRow.ixs_ulm), mistnoastNode.ID, 4, umisteniRow.aktivita);
                        if (ulmNode != null)
                        {
                            //kodovani ulozneho mista
                            FilUlozneMistoKodDto(umisteniRow, ref ulmNode);

                            //linearní růst nodu
                            _masterList.Add(ulmNode);

                            AddTreeNodePodrizeneULMDto(umisteniDataTable, uroven, umisteniRow.ixs_ulm, ulmNode.ID, ref _masterList);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Raises the level locally and scans the whole table again. It keeps rows at the new level
        /// whose parent key for that depth, ixs_ulm_nad_2 through ixs_ulm_nad_5, equals
        /// ixs_ulm_nad, and recurses for each match. For example, a level 1 place X leads to a run
        /// with uroven 2 that compares ixs_ulm_nad_2 with X, and each match then starts a run with
        /// uroven 3. At uroven 6 no condition can match, so the recursion stops. Each call rescans
        /// every row.
        /// </summary>
        private void AddTreeNodePodrizeneULMDto(GUloznaMistaDataSet.SeznamUmisteniDataTable _seznamUmisteniDataTable, int uroven, GString ixs_ulm_nad, GString _IDParent, ref List<GTreeNodeULMDto> _masterList)
        {
            uroven++;

            foreach (GUloznaMistaDataSet.SeznamUmisteniRow umisteniRow in _seznamUmisteniDataTable.Rows)
            {
                if (umisteniRow.uroven.Value == uroven)
                {
                    //kontrola jestli je podřízené, nutno takto protože různé úrovně jsou v různých položkách
                    if ((uroven == 2 && umisteniRow.ixs_ulm_nad_2 == ixs_ulm_nad) ||
                      (uroven == 3 && umisteniRow.ixs_ulm_nad_3 == ixs_ulm_nad) ||
                      (uroven == 4 && umisteniRow.ixs_ulm_nad_4 == ixs_ulm_nad) ||
                      (uroven == 5 && umisteniRow.ixs_ulm_nad_5 == ixs_ulm_nad))
                    {
                        GTreeNodeULMDto ulmNode = GetTreeNodeULMDto(umisteniRow.popis.BaseValueTrimmed, GetID(_IDParent, umisteniRow.ixs_ulm), _IDParent, 4, umisteniRow.aktivita);
                        if (ulmNode != null)
                        {
                            //kodovani ulozneho mista
                            FilUlozneMistoKodDto(umisteniRow, ref ulmNode);


                            //linearní růst nodu
                            _masterList.Add(ulmNode);

                            AddTreeNodePodrizeneULMDto(_seznamUmisteniDataTable, uroven, umisteniRow.ixs_ulm, ulmNode.ID, ref _masterList);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// All four code parts come from the row, so the node's ulozneMisto_kod locates the place
        /// down to its ixs_ulm.
        /// </summary>
        private void FilUlozneMistoKodDto(GUloznaMistaDataSet.SeznamUmisteniRow umisteniRow, ref GTreeNodeULMDto _node)
        {
            if (_node != null)
            {
                GUlozneMistoKodDto ulmKodDto = new GUlozneMistoKodDto();
                ulmKodDto.budova_kod = umisteniRow.budova_kod;
                ulmKodDto.segment_kod = umisteniRow.segment_kod;
                ulmKodDto.mistnost_kod = umisteniRow.mistnost_kod;
                ulmKodDto.ixs_ulm = umisteniRow.ixs_ulm;
                _node.ulozneMisto_kod = ulmKodDto;
            }
        }

        #region Segmenty

        /// <summary>
        /// Raw table variant with explicit flags. The tree builders use GetSeznamSegmentu instead,
        /// which reads the instance flags.
        /// </summary>
        public GUloznaMistaDataSet.SeznamSegmentuDataTable SeznamSegmentu(GString budovaKod, bool pouzeSUloznymMistem, bool pouzeAktivniUloznaMista)
        {
            return m_oAppLogic.SeznamSegmentu(budovaKod, pouzeSUloznymMistem, pouzeAktivniUloznaMista);
        }

        private List<GSegmentDto> GetSeznamSegmentu(GString budovaKod)
        {
            GUloznaMistaDataSet.SeznamSegmentuDataTable seznam = m_oAppLogic.SeznamSegmentu(budovaKod, PouzeSUloznymMistem, PouzeAktivniUloznaMista);
            List<GSegmentDto> seznamDtoList = new List<GSegmentDto>();
            foreach (GUloznaMistaDataSet.SeznamSegmentuRow segment in seznam)
            {
                GSegmentDto segmentDto = new GSegmentDto();
                // budova_kod comes from the argument, not from the row, so each DTO carries the
                // code it was requested with.
                segmentDto.budova_kod = budovaKod;
                segmentDto.segment_kod = segment.segment_kod;
                segmentDto.segment_naz = segment.segment_naz;
                segmentDto.aktivita = segment.aktivita;

                seznamDtoList.Add(segmentDto);
            }
            return seznamDtoList;
        }
        

        /// <summary>
        /// Each segment is expanded through GetSegmentTreeDto, which in turn loads its rooms and
        /// their storage places.
        /// </summary>
        public List<GSegmentTreeNodeDto> GetListSegmentTreeNodeDto(GString _budovaKod, GString _IDParent)
        {
            List<GSegmentDto> seznam = GetSeznamSegmentu(_budovaKod);
            List<GSegmentTreeNodeDto> seznamDto = new List<GSegmentTreeNodeDto>();
            foreach (GSegmentDto segment in seznam)
            {
                seznamDto.Add(GetSegmentTreeDto(segment, _IDParent));
            }
            return seznamDto;
        }

        #endregion //Segmenty

        #region Místnosti

        public List<GMistnostTreeNodeDto> GetListMistnostTreeNodeDto(GString _budovaKod, GString _segmentKod, GString IDParent)
        {
            List<GMistnostDto> seznam = GetSeznamMistnosti(_budovaKod, _segmentKod);
            List<GMistnostTreeNodeDto> seznamDto = new List<GMistnostTreeNodeDto>();
            foreach (GMistnostDto mistnost in seznam)
            {
                seznamDto.Add(GetMistnostTreeDto(mistnost, IDParent));
            }
            return seznamDto;
        }

        public GUloznaMistaDataSet.SeznamMistnostiDataTable SeznamMistnosti(GString budovaKod, GString segmentKod, bool pouzeSUloznymMistem, bool pouzeAktivniUloznaMista)
        {
            return m_oAppLogic.SeznamMistnosti(budovaKod, segmentKod, pouzeSUloznymMistem, pouzeAktivniUloznaMista);
        }

        public List<GMistnostDto> GetSeznamMistnosti(GString budovaKod, GString segmentKod)
        {
            GUloznaMistaDataSet.SeznamMistnostiDataTable seznam = m_oAppLogic.SeznamMistnosti(budovaKod, segmentKod, PouzeSUloznymMistem, PouzeAktivniUloznaMista);
            List<GMistnostDto> seznamDtoList = new List<GMistnostDto>();
            foreach (GUloznaMistaDataSet.SeznamMistnostiRow mistnost in seznam)
            {
                GMistnostDto mistnostDto = new GMistnostDto();
                // Both the building and segment codes come from the arguments; only the room
                // fields are read from each row.
                mistnostDto.budova_kod = budovaKod;
                mistnostDto.segment_kod = segmentKod;
                mistnostDto.mistnost_kod = mistnost.mistnost_kod;
                mistnostDto.mistnost_naz = mistnost.mistnost_naz;
                mistnostDto.aktivita = mistnost.aktivita;

                seznamDtoList.Add(mistnostDto);
            }
            return seznamDtoList;
        }
        #endregion //Místnosti
        #region Umístění

        /// <summary>
        /// Takes no PouzeSUloznymMistem flag; the rows are filtered by activity only.
        /// </summary>
        public GUloznaMistaDataSet.SeznamUmisteniDataTable SeznamUmisteni(GString budovaKod, GString segmentKod, GString mistnostKod, bool pouzeAktivniUloznaMista)
        {
            return m_oAppLogic.SeznamUmisteni(budovaKod, segmentKod, mistnostKod, pouzeAktivniUloznaMista);
        }

        #endregion //Umístění

        /// <summary>
        /// Vrátí dataTable obsahující data ze sloupců ze stavajích dat nebo si zjistí data z tabulky z poslednich záznamů pro vybrané budovy, segmenty a mistnosti.
        /// </summary>
        public GSpisulmDataSet.SeznamDataTable SeznamUloznychMist(GString budovaKod, GString segmentKod, GString mistnostKod, GString ixsUlm, bool pouzeAktivniUloznaMista, bool SPodrizenymiUloznymiMisty)
        {
          
            return m_oAppLogic.SeznamUloznychMist(budovaKod, segmentKod, mistnostKod, ixsUlm, pouzeAktivniUloznaMista, SPodrizenymiUloznymiMisty);
        }

        public List<GSpisulmDto> GetSeznamUloznychMist(GString budovaKod, GString segmentKod, GString mistnostKod, GString ixsUlm, bool pouzeAktivniUloznaMista, bool SPodrizenymiUloznymiMisty)
        {
            // The table is turned into a list of GSpisulmDto with the same filter values.
            return SeznamUloznychMist(budovaKod, segmentKod, mistnostKod, ixsUlm, pouzeAktivniUloznaMista, SPodrizenymiUloznymiMisty).ToDtoList<GSpisulmDto>();     
        }

        /// <summary>
        /// Metoda vrátí krajozu tabulku ze spisovny ulozny misto s novyím sloupcem text na základě filtru. Vrací pouze číselník uložných míst.
        /// </summary>
        public List<GSpisulmDto> GetSeznamUloznychMist(GUloznaMistaFilterDto _filtrDto)
        {
            // Subordinate places are always requested. The filter's other fields are passed
            // through unchanged, and a null filter reference fails on the first field access.
            return GetSeznamUloznychMist(_filtrDto.budova_kod, _filtrDto.segment_kod, _filtrDto.mistnost_kod, _filtrDto.ixs_ulm, _filtrDto.pouzeAktivni, true);
        }

        public GUloznaMistaDataSet.SeznamUmisteniRow DetailUmisteni(GString ixsUlm, bool pouzeAktivniUloznaMista)
        {
            return m_oAppLogic.DetailUmisteni(ixsUlm, pouzeAktivniUloznaMista);
        }

        public GUlozneMistoDto DetailUloznehoMista(GString ixsUlm)
        {
            return m_oAppLogic.DetailUloznehoMista(ixsUlm);
        }

        public void ZmenaAktivityUloznehoMista(GString ixsUlm, GInt16 prizNad, GInt16 aktivita, GDateTime datZmena)
        {
            m_oAppLogic.ZmenaAktivityUloznehoMista(ixsUlm, prizNad, aktivita, datZmena);
        }

        /// <summary>
        /// Zapíše detail uložného místa.
        /// </summary>
        /// <param name="detailUlm"></param>
        public void ZmenaUloznehoMista(GUlozneMistoDto detailUlm)
        {
            m_oAppLogic.ZmenaUloznehoMista(detailUlm);
        }

        public void NoveUlozneMisto(GUlozneMistoDto detailUlm)
        {
            m_oAppLogic.NoveUlozneMisto(detailUlm);
        }

        /// <summary>
        /// Zapíše změnu umístění.
        /// </summary>
        /// <param name="detailUlm">Detail umístění: ID, Název budovy, segment, místnost, uroven umístění
        /// a jeho ixsUlm nad.</param>
        public void ZmenaUmisteni(GUmisteniDto detailUlm)
        {
            m_oAppLogic.ZmenaUmisteni(detailUlm);
        }

        /// <summary>
        /// Metoda pro vygenerování ixsUlm.
        /// </summary>
        /// <returns>
        /// String vygenerovaného IXSULM.
        /// </returns>
        public GString GenerateIxsUlm()
        {
            // The key comes from the server logic; the client only passes on the call.
            return m_oAppLogic.GenerateIxsUlm();
        }
        /// <summary>
        /// Overeni parametru pro kontrolu volnéh o ulozneho mista.
        /// </summary>
        public static bool IfKontrolaVolnehoMista()
        {
            // Static, so it reads only the client-wide parameter and needs no instance.
            return GSpiClientCommon.ParamKonVolUlm.Value != 0; //0:neni zadan/param.neni nastaven
        }

        public GString GetIco(GString budova_kod)
        {
           return m_oAppLogic.GetIco(budova_kod);
        }

        #endregion //Veřejné metody

    }
}
