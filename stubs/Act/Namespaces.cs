// Stand-in for namespaces of the Act! SDK that the add-in's files import but take nothing from;
// each holds one internal marker so that the import resolves.
namespace Act.Framework.Decisions { internal static class Marker { } }
namespace Act.Framework.Accounts { internal static class Marker { } }
namespace Act.Framework.Database.TableDescriptors { internal static class Marker { } }
namespace Act.Framework.RemoteEntities { internal static class Marker { } }
namespace Act.Framework.SearchCriterias { internal static class Marker { } }
namespace Act.Framework.TemporaryIdentifiers { internal static class Marker { } }
namespace Act.Framework.TemporaryComparisons { internal static class Marker { } }
namespace Act.Framework.ActMessaging.Options { internal static class Marker { } }
namespace Act.Framework.ActMessaging.ActMessages { internal static class Marker { } }
namespace Act.Framework.ActMessaging.MessageCallbacks { internal static class Marker { } }
namespace Act.Framework.ActAttachments { internal static class Marker { } }
namespace Act.Framework.SmartLinking { internal static class Marker { } }
namespace Act.Framework.Connections { internal static class Marker { } }
namespace Act.Framework.Exceptions { internal static class Marker { } }
namespace Act.Framework.Conversations { internal static class Marker { } }
namespace Act.Shared.BusinessLogic { internal static class Marker { } }
namespace Act.Shared.Exceptions { internal static class Marker { } }
namespace Act.Shared.Enums { internal static class Marker { } }
namespace Act.Shared.Object { internal static class Marker { } }
