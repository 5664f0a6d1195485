/*
 * Namespaces the scripts import with `using` and take nothing from (tweening, tool box and spell
 * constants plug-ins).
 */
namespace DG.Tweening { }
namespace toolbox { }
namespace SPellCast2Core.Constants { }
