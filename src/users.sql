-- The staff accounts of the user management screen; userId is assigned by the database.
create table users (
	userId integer primary key,
	UserName varchar(64),
	DisplayName varchar(128),
	Des varchar(128),
	PhoneNbr varchar(32),
	Email varchar(64),
	fax varchar(128),
	Sex varchar(2),
	userStatus char(1),
	Password varchar(40),
	-- 部门 searches by it; this screen does not set it.
	Department varchar(64)
);
