-- Seed rows that the jobs need to start.

-- The property types (003's and 013's PropertyType enums name them).
INSERT INTO PropertyType (PropertyType) VALUES ('System'), ('Compliance'), ('Configuration'), ('Application');
