// Stand-in for the Crystal Reports engine, which is not served for this runtime: only the types
// and members repClientes uses. A report definition holds the engine's five standard sections;
// nothing is rendered.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class Section { }

    public class ReportDefinition
    {
        private readonly List<Section> _sections = new List<Section>();

        /// <summary>The engine's five standard sections: report header, page header, details, report footer, page footer.</summary>
        public ReportDefinition()
        {
            for (int i = 0; i < 5; i++)
                _sections.Add(new Section());
        }

        public IList<Section> Sections
        {
            get { return _sections; }
        }
    }

    public class ReportDocument : Component
    {
        private readonly ReportDefinition _definition = new ReportDefinition();

        public ReportDefinition ReportDefinition
        {
            get { return _definition; }
        }
    }

    public abstract class ReportClass : ReportDocument
    {
        public abstract string ResourceName { get; set; }
    }
}

namespace CrystalDecisions.Shared
{
    public class ExportOptions { }

    public class RequestContext { }
}

namespace CrystalDecisions.ReportSource
{
    using CrystalDecisions.CrystalReports.Engine;
    using CrystalDecisions.Shared;

    public interface ICachedReport
    {
        bool IsCacheable { get; set; }
        bool ShareDBLogonInfo { get; set; }
        TimeSpan CacheTimeOut { get; set; }
        ReportDocument CreateReport();
        string GetCustomizedCacheKey(RequestContext request);
    }

    public static class CachedReportConstants
    {
        public static readonly TimeSpan DEFAULT_TIMEOUT = TimeSpan.FromHours(6);
    }
}
