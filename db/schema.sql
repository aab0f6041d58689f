CREATE TABLE IF NOT EXISTS productlevel (
  ProductLevelID int NOT NULL PRIMARY KEY,
  ProductLevelCode varchar(50) NOT NULL DEFAULT '',
  ProductLevelName varchar(200) NOT NULL DEFAULT '',
  IsShop tinyint NOT NULL DEFAULT 1,
  MasterShop tinyint NOT NULL DEFAULT 0,
  Deleted tinyint NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS materialdocumenttypeselectsettingshop (
  SettingGroupID int NOT NULL,
  ProductLevelID int NOT NULL
);
