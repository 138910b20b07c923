// Namespaces that the scripts import; their types live in the global namespace.
namespace BBBLevel { }
namespace BBBInput { }
namespace BBBManager { }
namespace BBB.Audio { }
namespace BBBSpawnPrefab { }
namespace BBBObjective { }
namespace BBBCamera { }
namespace BBB.IntegrationPlugin { }
