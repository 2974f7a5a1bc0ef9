/*
 * Contract for master pages that expose view, insert, edit and delete permission flags alongside a
 * SetUserRights method.
 */
using System.Web.SessionState;
using System.Web.Routing;
using System.Web.UI;
using System.Web;
public interface IMasterPage
{
    bool HasEditRights { get; set; }
    bool HasInsertRights { get; set; }
    bool HasViewRights { get; set; }
    bool HasDeleteRights { get; set; }

    void SetUserRights();
}
