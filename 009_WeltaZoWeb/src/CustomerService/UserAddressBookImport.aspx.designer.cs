using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace WeltaZo.Web.CustomerService {
    public partial class UserAddressBookImport {
        protected HtmlForm form1;
        protected dsHeaderLite DsHeader1;
        protected DropDownList usersList;
        protected DropDownList fileTypeList;
        protected DropDownList fileFormatList;
        protected DropDownList importActionList;
        protected DropDownList modeTypeList;
        protected FileUpload ImportFile;
        protected Button ImportButton;
        protected HtmlGenericControl PreviewContent;
        protected HtmlGenericControl ChangeLog;
    }
}
