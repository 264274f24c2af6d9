CREATE TABLE IF NOT EXISTS "nerdDoroDatas" (
    "nerdDoroDataID" serial PRIMARY KEY,
    "currentTemperature0" real NOT NULL,
    "currentMeasuredTime" timestamp NOT NULL
);
