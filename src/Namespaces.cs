// Namespaces that some files name in a using directive; nothing is declared in them.
namespace Common { }
namespace LCFramwork { }
namespace Utils { }
