/*
 * Empty ApiController subclass that every extension API controller here derives from.
 */
using System.Web.Http;

namespace WeltaZo.Web.Extensions.API.Controllers
{
    public class BaseController : ApiController
    {
    }
}
