/*
 * Declares a void callback passing a new password string, UserPasswordSet and UserPasswordGet
 * arguments.
 */
namespace BLL.Event
{
    using Arguments.Web;

    public delegate void WebUserPasswordGetEventCallback(string newpwd, UserPasswordSet uargs, UserPasswordGet userPasswordGet);
}
