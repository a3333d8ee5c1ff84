-- The dalsalor package's seed rows: a country's own row carries its code as StateCode (the DALSALOR route
-- data finds the country of its zip ranges by StateCode = IsoAlpha2).
UPDATE rstCountries SET StateCode = IsoAlpha2 WHERE StateCode IS NULL;
