-- Empty log store (log.db): the meter's system log.
CREATE TABLE META_DATA (DATABASE_ID TEXT);
CREATE TABLE SysLogEvents (
    SysLogEventID INTEGER PRIMARY KEY AUTOINCREMENT,
    Timestamp INTEGER, Message TEXT, Type INTEGER, Severity INTEGER, Thread TEXT,
    LogNamespace INTEGER, LogCode INTEGER, LogParameters TEXT, ExceptionMessage TEXT, Exception TEXT,
    Username TEXT, OspreyUser TEXT);
CREATE INDEX SysLogEventsTimestamp ON SysLogEvents(Timestamp);
