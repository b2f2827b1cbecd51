-- The tables and columns that the business layer reads and writes (SQL Server).
create table CLIENT_AREA (
    id int identity(1,1) primary key,
    name nvarchar(50)
);

create table CLIENT_TYPE (
    id int identity(1,1) primary key,
    name nvarchar(50)
);

create table CLIENT (
    id int identity(1,1) primary key,
    cli_id int,
    cli_id2 int,
    client_name nvarchar(50),
    mobile varchar(20),
    address nvarchar(100),
    insert_date_time datetime,
    mome nvarchar(200)
);

create table EMPLOYEE (
    id int identity(1,1) primary key,
    name nvarchar(50)
);

create table EXPENSES (
    id int identity(1,1) primary key,
    emp_id int,
    expenses_price decimal(18,2),
    ues nvarchar(100),
    insert_date_time datetime,
    mome nvarchar(200)
);

create table PRODUCT (
    id int identity(1,1) primary key,
    name nvarchar(50),
    price decimal(18,2)
);

create table LEASE (
    id int identity(1,1) primary key,
    cli_id int,
    productname varchar(10),
    amount int,
    foregift decimal(18,2),
    month_hire decimal(18,2) not null,
    status nvarchar(50),
    inser_data_time datetime,
    over_data_time datetime null,
    mome nvarchar(200)
);

create table orders (
    id int identity(1,1) primary key,
    no varchar(30),
    c_id int,
    pro_id int,
    status varchar(30),
    insert_date_time datetime,
    aount int,
    price decimal(18,2),
    bottle varchar(10),
    cope_money decimal(18,2),
    fact_money decimal(18,2) null,
    payment_date_time datetime null,
    TACK_BOTTLEER nvarchar(50),
    DELI_BOTTLEER nvarchar(50),
    MOME nvarchar(200),
    TACK_NUMBER int null
);
