/* 005.004.000 -> 005.012.001: the version the server requires (OspreyLightServiceHost); its schema is
   Osprey.Common.DataAccess/db/OspreyLightDb.sql. */
INSERT INTO DATABASE_VERSION (VERSION_NUMBER) VALUES ('005.012.001');
