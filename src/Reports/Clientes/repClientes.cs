/*
 * A Crystal Reports wrapper for the repClientes.rpt report. repClientes names the embedded report
 * resource and exposes the report's first five sections by index. CachedrepClientes implements
 * ICachedReport so that a report source can create and cache instances of the report.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using CrystalDecisions.CrystalReports.Engine;

namespace TestUI.Main.Reports.Clientes
{
	/// <summary>
	/// Summary description for repClientes.
	/// </summary>
	public class repClientes : CrystalDecisions.CrystalReports.Engine.ReportClass
	{
		public repClientes()
		{
		}

		public override string ResourceName
		{
			get
			{
				// The resource name is fixed, and the setter discards any value assigned to it.
				return "repClientes.rpt";
			}
			set
			{
				// Do nothing
			}
		}

		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section1
		{
			get
			{
				// Each SectionN property reads index N-1, so Section1 is Sections[0] and Section5
				// is Sections[4].
				return this.ReportDefinition.Sections[0];
			}
		}

		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section2
		{
			get
			{
				return this.ReportDefinition.Sections[1];
			}
		}

		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section3
		{
			get
			{
				return this.ReportDefinition.Sections[2];
			}
		}

		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section4
		{
			get
			{
				return this.ReportDefinition.Sections[3];
			}
		}

		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section5
		{
			get
			{
				return this.ReportDefinition.Sections[4];
			}
		}
	}

	/// <summary>
	/// Summary description for CachedrepClientes.
	/// </summary>
	[ToolboxBitmapAttribute(typeof(CrystalDecisions.Shared.ExportOptions), "report.bmp")]
	public class CachedrepClientes : System.ComponentModel.Component, CrystalDecisions.ReportSource.ICachedReport
	{
		public CachedrepClientes()
		{
		}

		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool IsCacheable
		{
			get
			{
				// Reads as true whatever is assigned, because the setter ignores its value.
				return true;
			}
			set
			{
				// Do nothing
			}
		}

		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool ShareDBLogonInfo
		{
			get
			{
				// Reads as false regardless of assignment, so database logon information is not
				// shared.
				return false;
			}
		    set
			{
				// Do nothing
			}
		}

		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.TimeSpan CacheTimeOut
		{
			get
			{
				// Uses the library's default cache timeout, and ignores any value that is set.
				return CrystalDecisions.ReportSource.CachedReportConstants.DEFAULT_TIMEOUT;
			}
		    set
			{
				// Do nothing
			}
		}

		public virtual CrystalDecisions.CrystalReports.Engine.ReportDocument CreateReport()
		{
			repClientes rpt = new repClientes();
			// Copies this component's Site so the new report sits in the same container.
			rpt.Site = this.Site;
			return rpt;
		}

		public virtual string GetCustomizedCacheKey(CrystalDecisions.Shared.RequestContext request)
		{
			// No customized cache key is produced, and null is returned for every request.
			string key = null;
			
			return key;
		}

		
	}
}
