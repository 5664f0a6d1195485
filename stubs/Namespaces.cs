/*
 * Stand-in, not the real plug-ins: the namespaces the scripts import with `using` and take nothing
 * from (tweening, tool box and spell constants plug-ins), compiled with the scripts.
 */
namespace DG.Tweening { }
namespace toolbox { }
namespace SPellCast2Core.Constants { }
