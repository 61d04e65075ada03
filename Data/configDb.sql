-- The configuration database (Config.ConfigDbPath), created from this script when it is first opened.
-- Statements end with a semicolon. LastChanges keeps its times as the OLE automation dates the program writes.
create table ConfigNVPs ([id] integer primary key, [module] varchar(255), [name] varchar(255), [value] text);
create table PannelInfo ([id] integer primary key, [name] varchar(255), [width] integer, [height] integer, [status] varchar(255), [column] integer, [columnSpan] integer, [row] integer, [rowSpan] integer, [viewId] integer);
create table Views ([id] integer primary key, [name] varchar(255), [rows] integer, [cols] integer);
create table LastChanges ([module] varchar(255) primary key, [timeStamp] double);
-- The other tables that the database cache numbers: no code names a column of theirs but the id.
create table ActionProfiles ([id] integer primary key);
create table Profiles ([id] integer primary key);
create table ProfileFolders ([id] integer primary key);
create table Rules ([id] integer primary key);
create table Filters ([id] integer primary key);
create table FiltersLines ([id] integer primary key);
create table FiltersGroups ([id] integer primary key);
create table Groups ([id] integer primary key);
create table Users ([id] integer primary key);
create table ComputersGroups ([id] integer primary key);
create table ComputersSettings ([id] integer primary key);
create table EventsFolders ([id] integer primary key);
create table Logs ([id] integer primary key);
create table RelGroupToProfile ([id] integer primary key);
create table RelComputerToProfile ([id] integer primary key);
create table RelRuleToEventsLogs ([id] integer primary key);
create table RelUserToGroup ([id] integer primary key);
create table FieldValues ([id] integer primary key);
create table EventsInfo ([id] integer primary key);
