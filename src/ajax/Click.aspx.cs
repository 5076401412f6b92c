/*
 * Records a click on an object for an AJAX caller: checks the referer with
 * Functions.isAjaxSecured, parses three query-string ids, and passes them to
 * Functions.TrackObjectClick when all are positive. The outcome goes into divResult as the object
 * id or an error text.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using System.Web.Profile;
using System.Security.Cryptography;
using System.Xml.XPath;

public class ajax_Click : System.Web.UI.Page, IRequiresSessionState
{
    protected System.Web.UI.HtmlControls.HtmlGenericControl divResult;

    protected new DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }

    protected new HttpApplication ApplicationInstance
    {
        get
        {
            return Context.ApplicationInstance;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        
        // When the referer check returns false, the page stops before any parsing or tracking.
        System.Boolean result = Functions.isAjaxSecured(this.Request.ServerVariables["HTTP_REFERER"]);
        if (!result)
        {
            divResult.InnerHtml = "Error! This page cannot be called directly!";
            return;
        }

        try
        {
            int objid = 0;
            int pageid = 0;
            int visitid = 0;
            int dummy = 0;

            // TryParse guards the Convert call, so a missing or non-numeric value leaves the id at
            // 0; for example, objid=abc stays 0.
            if (Int32.TryParse(Request.QueryString["objid"], out dummy))
            {
                objid = Convert.ToInt32(Request.QueryString["objid"]);
            }

            if (Int32.TryParse(Request.QueryString["pageid"], out dummy))
            {
                pageid = Convert.ToInt32(Request.QueryString["pageid"]);
            }

            if (Int32.TryParse(Request.QueryString["visitid"], out dummy))
            {
                visitid = Convert.ToInt32(Request.QueryString["visitid"]);
            }

            // A zero or negative id, including one that did not parse, gives "Error" without
            // tracking.
            if (objid > 0 && pageid > 0 && visitid > 0)
            {
                try
                {
                    Functions.TrackObjectClick(visitid, pageid, objid);

                    // Sends the object id back to the caller as the sign of success.
                    divResult.InnerHtml = objid.ToString();
                }
                catch (Exception)
                {
                    divResult.InnerHtml = "Error";
                }
            }
            else
            {
                divResult.InnerHtml = "Error";
            }
        }
        catch (Exception)
        {
            divResult.InnerHtml = "Error";
        }
    }
}
