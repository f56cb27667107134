-- Empty user store (userstore.db): the instrument's local users.
CREATE TABLE META_DATA (DATABASE_ID TEXT);
CREATE TABLE Users (
    UserId TEXT PRIMARY KEY, Username TEXT UNIQUE, Password TEXT, SecurityStamp TEXT, IsDisabled INTEGER,
    UserRole INTEGER, AuthLevel INTEGER, UpdatedTsTicks INTEGER, XWSPasswordHash TEXT);
