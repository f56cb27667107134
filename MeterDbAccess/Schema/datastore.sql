-- Empty data store (datastore.db): the meter data that the storer loads and DbAccess reads back
-- by date range or by high-water id. Ids come from the meter, except PQEvents rows closed on the PC.
CREATE TABLE META_DATA (DATABASE_ID TEXT);
CREATE TABLE Segments (
    SegmentID INTEGER PRIMARY KEY,
    MeterPointID INTEGER, MeterIndex INTEGER, Timestamp INTEGER, SegmentEndTimestamp INTEGER,
    ConfigID INTEGER, ConfigKey TEXT, BlobDecoderSetKey TEXT);
CREATE TABLE Trends (
    TrendID INTEGER PRIMARY KEY,
    MeterPointID INTEGER, SegmentID INTEGER, MeterIndex INTEGER, Timestamp INTEGER, TrendPeriod INTEGER,
    HasMinMax INTEGER, HasCurrentData INTEGER,
    TrendRms BLOB, TrendHarmonics BLOB, TrendRmsMin BLOB, TrendRmsMax BLOB, TrendHarmonicsMin BLOB, TrendHarmonicsMax BLOB);
CREATE INDEX TrendsTimestamp ON Trends(Timestamp);
CREATE TABLE Blocks (
    BlockID INTEGER PRIMARY KEY,
    MeterPointID INTEGER, SegmentID INTEGER, MeterIndex INTEGER, Timestamp INTEGER, Period INTEGER, HasCurrentData INTEGER);
CREATE TABLE BlockCycleData (BlockID INTEGER PRIMARY KEY, CycleData BLOB);
CREATE TABLE BlockHarmonicData (BlockID INTEGER PRIMARY KEY, HarmonicData BLOB, HarmonicAngles BLOB);
CREATE TABLE BlockRmsData (BlockID INTEGER PRIMARY KEY, RmsData BLOB);
CREATE TABLE BlockWaveHeader (BlockID INTEGER PRIMARY KEY, WaveHeader BLOB);
CREATE TABLE BlockWaves (BlockID INTEGER PRIMARY KEY, Waves BLOB);
CREATE TABLE FreqBands (
    FreqBandID INTEGER PRIMARY KEY,
    MeterPointID INTEGER, SegmentID INTEGER, MeterIndex INTEGER, Timestamp INTEGER, TrendPeriod INTEGER,
    HasMinMax INTEGER, HasCurrentData INTEGER, FreqBand BLOB, FreqBandMinMax BLOB);
CREATE TABLE FrequencyData (
    FrequencyDataID INTEGER PRIMARY KEY,
    MeterPointID INTEGER, SegmentID INTEGER, MeterIndex INTEGER, Timestamp INTEGER,
    Frequency REAL, NumCycles INTEGER, Duration INTEGER);
CREATE TABLE SmallSignals (
    SmallSignalID INTEGER PRIMARY KEY,
    MeterPointID INTEGER, SegmentID INTEGER, MeterIndex INTEGER, Timestamp INTEGER, HasCurrentData INTEGER,
    HdStartFreq BLOB, VMag BLOB, VAng BLOB, IMag BLOB, IAng BLOB, VMagHD BLOB, VAngHD BLOB, IMagHD BLOB, IAngHD BLOB);
CREATE TABLE UserDefined (
    UserDefinedID INTEGER PRIMARY KEY,
    MeterPointID INTEGER, SegmentID INTEGER, MeterIndex INTEGER, Timestamp INTEGER, HasCurrentData INTEGER,
    IsHDField INTEGER, UserDefinedTypeId INTEGER, UserDefinedJson TEXT);
CREATE TABLE Phasors (
    PhasorID INTEGER PRIMARY KEY,
    MeterPointID INTEGER, SegmentID INTEGER, MeterIndex INTEGER, Timestamp INTEGER, NumPhasors INTEGER, Phasors BLOB);
CREATE TABLE PQEvents (
    PQEventID INTEGER PRIMARY KEY AUTOINCREMENT,
    MeterPointID INTEGER, SegmentID INTEGER, MeterIndex INTEGER, Timestamp INTEGER, MonitorID INTEGER,
    Severity INTEGER, GroupID INTEGER, Payload BLOB, Message TEXT, ContWaveIds TEXT);
CREATE TABLE Billing (
    BillingID INTEGER PRIMARY KEY,
    MeterPointID INTEGER, Timestamp INTEGER, SampleCount INTEGER, VAh REAL, Wh REAL, VARh REAL);
CREATE TABLE ContWaves (
    ContWaveID INTEGER PRIMARY KEY,
    MeterPointID INTEGER, SegmentID INTEGER, MeterIndex INTEGER, Timestamp INTEGER,
    NumPackets INTEGER, NumComponentsV INTEGER, NumComponentsI INTEGER, NumChannels INTEGER, NumCycles INTEGER, Periods BLOB,
    VRe BLOB, VIm BLOB, IRe BLOB, IIm BLOB, vWaves BLOB, iWaves BLOB, vCycles BLOB, iCycles BLOB);
