// 参照のみで中身を使用していない名前空間
namespace Common.Define { }
namespace Common.Util { }
namespace GameDataAssociation.Model { }
namespace mProjectEnums { }
namespace SimpleUI { }
