// Namespaces that the part's files import but from which they use nothing. Declaring them lets
// those using directives stand as written.
namespace Arguments.Errors { }
namespace Arguments.EventPayArguments { }
namespace Arguments.Gold { }
namespace BLL.Cache { }
namespace BLL.ControlHelper { }
namespace BLL.CRM.Event { }
namespace BLL.EP { }
namespace BLL.Gold.Input { }
namespace BLL.Log { }
namespace BLL.Message { }
namespace Common.IP138 { }
namespace IDAL.CRM { }
namespace Model.EventArg { }
namespace Model.Factory { }
namespace Model.Gold.Stock { }
namespace PickGold.Message { }
namespace PLCommon { }
namespace SynchroMessageQueue.Message { }
namespace Tool { }
namespace Tools { }
