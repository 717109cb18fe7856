-- Sample SQLite database for trying every part: sqlite3 sample.db < examples/sample.sql
CREATE TABLE Customer (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Name VARCHAR(50) NOT NULL,
    Email VARCHAR(100) NULL,
    Born DATETIME NULL,
    Balance DECIMAL(10, 2) NOT NULL DEFAULT 0
);
CREATE TABLE Product (
    Code CHAR(8) NOT NULL PRIMARY KEY,
    Title NVARCHAR(80) NOT NULL,
    Price REAL NOT NULL
);
CREATE TABLE OrderLine (
    OrderId INTEGER NOT NULL,
    Line INTEGER NOT NULL,
    CustomerId INTEGER NOT NULL REFERENCES Customer (Id),
    ProductCode CHAR(8) NULL REFERENCES Product (Code),
    Quantity INTEGER NOT NULL,
    Note TEXT NULL,
    PRIMARY KEY (OrderId, Line)
);
CREATE VIEW CustomerOrders AS
    SELECT c.Name, o.OrderId, o.Quantity FROM Customer c JOIN OrderLine o ON o.CustomerId = c.Id;
INSERT INTO Customer (Name, Email, Balance) VALUES ('Ada', 'ada@example.org', 10.5);
INSERT INTO Product (Code, Title, Price) VALUES ('P-1', 'Pen', 1.25);
INSERT INTO OrderLine (OrderId, Line, CustomerId, ProductCode, Quantity) VALUES (1, 1, 1, 'P-1', 3);
