create table tb_sort (sortid integer primary key autoincrement, sortname varchar(8));
create table tb_applink (id integer primary key autoincrement, sortid integer, appname varchar(50), filepath varchar(255), icopath varchar(255), x integer, y integer);
create table tb_remind (remindid integer primary key autoincrement, state integer, str varchar(255), stime varchar(16), isclose integer);
insert into tb_sort (sortname) values ('我的桌面');
