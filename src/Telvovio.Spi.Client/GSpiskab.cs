/*
 * Obtains an IGSpiskab object from the user process once, at construction, and hands conflict-list
 * queries straight to it, returning its typed data table.
 */
namespace Telvovio.Spi.Client {
    using Telvovio.General;
    using Telvovio.General.ApplicationClient;
    using Telvovio.General.ApplicationInterface;
    using Telvovio.Spi.Interface;
    
    
    public class GSpiskab : GAppLogicClient {
        
        private IGSpiskab m_oAppLogic;
        
        public GSpiskab(GUserProcess userProcess) : 
                base(userProcess) {
            this.m_oAppLogic = ((IGSpiskab)(this.UserProcess.CreateObject(typeof(IGSpiskab))));
        }

        public GSpiskabDataSet.GSpiskabDataTable SeznamKonfliktu(params GFilter<GFilterSpiskab>[] filters) {
            // Filters go through as given, with no defaults added or merged.
            return m_oAppLogic.SeznamKonfliktu(filters);
        }
    }
}
